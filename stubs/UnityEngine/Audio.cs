// Stand-in for Unity's audio: AudioSource, AudioClip. Nothing is heard; play state follows game time.

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField]
        private float m_Length = 1f;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        private bool playing;
        private bool paused;
        private float startedAt;

        public bool isPlaying
        {
            get
            {
                if (!playing || paused)
                {
                    return false;
                }
                // A non-looping clip counts as ended once its length has passed in unscaled time.
                // Unity tracks the real playback position instead.
                if (!loop && clip != null && Time.unscaledTime - startedAt >= clip.length)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            paused = false;
            startedAt = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
        }
    }
}

// Stand-in for Unity's audio: AudioSource, AudioClip, AudioListener. Nothing is heard; play state follows game time.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField]
        private float m_Length = 1f;
        [SerializeField]
        private int m_Frequency = 44100;
        [SerializeField]
        private int m_Channels = 2;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }

        public int frequency
        {
            get { return m_Frequency; }
        }

        public int channels
        {
            get { return m_Channels; }
        }

        public int samples
        {
            get { return (int)(m_Length * m_Frequency); }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.m_Channels = channels;
            c.m_Frequency = frequency;
            c.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public int priority = 128;
        private bool playing;
        private bool paused;
        private float startedAt;
        private float pausedAt;

        internal override void EngineAwake()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused)
                {
                    return false;
                }
                if (!loop && clip != null && Time.unscaledTime - startedAt >= clip.length)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public float time
        {
            get
            {
                if (!playing || clip == null)
                {
                    return 0f;
                }
                float t = (paused ? pausedAt : Time.unscaledTime) - startedAt;
                return loop && clip.length > 0f ? t % clip.length : Math.Min(t, clip.length);
            }
            set { startedAt = Time.unscaledTime - value; }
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

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayDelayed(float delay)
        {
            Play();
            startedAt += delay;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            if (playing && !paused)
            {
                paused = true;
                pausedAt = Time.unscaledTime;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                startedAt += Time.unscaledTime - pausedAt;
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}

using UnityEngine;

/// <summary>
/// Background music: one looping track at a time on this object's AudioSource. With music
/// switched off (SaveLoad.MusicOn false) the track still runs muted, so switching music on again
/// (NewSettings) makes it heard where it is.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController Instance;

    public AudioClip newGame;
    public AudioClip shipMusic;
    public AudioClip townMusic;
    public AudioClip craftMusic;

    public AudioSource source;

    void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.loop = true;
    }

    /// <summary>
    /// Asking for the track that is already playing keeps it going instead of restarting it.
    /// </summary>
    public void PlayMeThatSong(AudioClip clip)
    {
        source.mute = !SaveLoad.MusicOn;
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }
        source.clip = clip;
        source.Play();
    }

    public void PlayTown()
    {
        PlayMeThatSong(townMusic);
    }

    public void PlayCraft()
    {
        PlayMeThatSong(craftMusic);
    }

    public void Stop()
    {
        source.Stop();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interface sounds by name ("Click", "Warning", "hint", "item_sold"...): the clip whose name
/// matches is played once on this object's AudioSource. Nothing plays while SaveLoad.SoundOn is
/// false, and an unknown name plays nothing.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    public List<AudioClip> clips = new List<AudioClip>();

    public AudioSource source;

    void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayClip(string name, float volume)
    {
        if (!SaveLoad.SoundOn)
        {
            return;
        }
        AudioClip clip = clips.Find(c => c != null && c.name == name);
        if (clip != null)
        {
            source.PlayOneShot(clip, volume);
        }
    }

    public void aSound(string name)
    {
        PlayClip(name, 1f);
    }
}

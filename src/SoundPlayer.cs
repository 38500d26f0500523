using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named one-shot sounds of a single window (the message window plays "info" and "info_good").
/// Same rules as SoundController: nothing plays while SaveLoad.SoundOn is false, and an unknown
/// name plays nothing.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    public List<AudioClip> sounds = new List<AudioClip>();

    private AudioSource source;

    /// <summary>
    /// The window may be asked to sound before it was ever active, so the AudioSource is looked up
    /// here rather than in Awake.
    /// </summary>
    public void aSound(string name)
    {
        if (!SaveLoad.SoundOn)
        {
            return;
        }
        AudioClip clip = sounds.Find(c => c != null && c.name == name);
        if (clip == null)
        {
            return;
        }
        if (source == null)
        {
            source = GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }
        }
        source.PlayOneShot(clip);
    }
}

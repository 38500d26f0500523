/*
 * Small serializable data holders for an equip flag, a named audio clip with its volume, a trader
 * stock entry and the player settings stored in the profile.
 */
using UnityEngine;

[System.Serializable]
public class ItemDynamicData
{
    public bool isEquipped;
}
//-------------------------------------
[System.Serializable]
public class SoundClip
{
    public string name;
    public AudioClip clip;
    /// <summary>
    /// Defaults to full volume when nothing else is set.
    /// </summary>
    public float volume = 1.0f;
}
//---------------------------------------
[System.Serializable]
public class TraderList
{
    public ItemBase item;
    public int count;
}
//-------------------------------------//
[System.Serializable]
public class Settings
{
    public bool camOrtho;
    /// <summary>
    /// Both volumes default to 50; nothing in this class applies them.
    /// </summary>
    public int volumeSound = 50;
    public int volumeMusic = 50;
    public bool antiAliasing = true;
    public bool outLine = true;
    public bool postEffects = true;

    /// <summary>
    /// Only camOrtho is applied, to Camera.main. ProfileData calls this after a profile is loaded
    /// from disk.
    /// </summary>
    public void UpdateSettings()
    {
        Camera.main.orthographic = camOrtho;
    }
}

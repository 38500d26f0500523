using UnityEngine;

/// <summary>
/// Sound, music and graphics-quality settings. The values live in SaveLoad (SoundOn, MusicOn,
/// QualityX 1..4) and reach the save file with the next save; QuickSetup is their view.
/// </summary>
public class NewSettings : MonoBehaviour
{
    public static NewSettings Instance;

    /// <summary>
    /// Graphics quality, the same number as SaveLoad.QualityX: 1 lowest to 4 highest.
    /// CameraQuality turns FxPro off at 0 or 1; CamFramer renders continuously only at 10.
    /// </summary>
    public int Quality;

    void Awake()
    {
        Instance = this;
        Quality = SaveLoad.QualityX;
    }

    public void SetCurrentQ(int q)
    {
        SaveLoad.QualityX = q;
        Quality = q;
        RefreshView();
    }

    /// <summary>
    /// Applies SaveLoad.MusicOn to the music (muted or heard) and refreshes the settings view.
    /// Sounds read SaveLoad.SoundOn each time they play.
    /// </summary>
    public void RefreshSoundMusicState()
    {
        MusicController.Instance.source.mute = !SaveLoad.MusicOn;
        RefreshView();
    }

    /// <summary>
    /// Settings window button: sound on/off.
    /// </summary>
    public void SwitchSound()
    {
        SaveLoad.SoundOn = !SaveLoad.SoundOn;
        RefreshSoundMusicState();
    }

    /// <summary>
    /// Settings window button: music on/off.
    /// </summary>
    public void SwitchMusic()
    {
        SaveLoad.MusicOn = !SaveLoad.MusicOn;
        RefreshSoundMusicState();
    }

    void RefreshView()
    {
        if (QuickSetup.Instance != null)
        {
            QuickSetup.Instance.RefreshQuickSetup();
        }
    }
}

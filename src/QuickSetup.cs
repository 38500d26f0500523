/*
 * Reflects saved settings in the options panel. The sound-off and music-off markers show when
 * those settings are off, and only the quality button matching the saved level gets the on color.
 * Start stores the instance and refreshes once; RefreshQuickSetup can be called again after a
 * setting changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuickSetup : MonoBehaviour
{
    public static QuickSetup Instance;

    public GameObject SoundOff;

    public GameObject MusicOff;

    public List<UnityEngine.UI.Image> QualityButtons;

    public Color ButtonOn;

    public Color ButtonOff;

    private void Start()
    {
        Instance = this;
        RefreshQuickSetup();
    }

    public void RefreshQuickSetup()
    {
        if (!SaveLoad.SoundOn)
        {
            SoundOff.SetActive(true);
        }
        else
        {
            SoundOff.SetActive(false);
        }
        if (!SaveLoad.MusicOn)
        {
            MusicOff.SetActive(true);
        }
        else
        {
            MusicOff.SetActive(false);
        }
        foreach (UnityEngine.UI.Image qualityButton in QualityButtons)
        {
            // Example: QualityX 2 highlights the second button, and a value outside 1 to Count
            // highlights none.
            if (QualityButtons.IndexOf(qualityButton) == SaveLoad.QualityX - 1)
            {
                qualityButton.color = ButtonOn;
            }
            else
            {
                qualityButton.color = ButtonOff;
            }
        }
    }
}

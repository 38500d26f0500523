// Stand-in for the game's ads wrapper (AdManager) and the ad service behind it.
using System;
using UnityEngine;

/// <summary>
/// Stand-in for the ads SDK wrapper (interstitials and non-skippable videos). There is no ad
/// service here: each Show call at once reports the ad as fully watched by calling its completion
/// callback, as a watched ad would.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial(Action onDone)
    {
        onDone();
    }

    public void ShowNonSkippableVideo(Action onDone)
    {
        onDone();
    }
}

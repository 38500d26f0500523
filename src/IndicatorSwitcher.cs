/*
 * Switches a camera between two fixed culling masks on each call, and HideInicators records which
 * mask the next call applies.
 */
using UnityEngine;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class IndicatorSwitcher : MonoBehaviour
{
    public bool HideInicators;
    public Camera cameraToChange;

    public void SwitchIndicators()
    {
        
        if (HideInicators)
        { cameraToChange.cullingMask = 301056; HideInicators = false; } else
        { cameraToChange.cullingMask = 33855488; HideInicators = true; }
        
    }
}

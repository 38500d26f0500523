/*
 * Holds one action for a list row, showing its name and forwarding the action to the helper window
 * on ShowHelp when that window exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuickActionSlot : MonoBehaviour
{
    public UnityEngine.UI.Text thisName;

    public HeroDataModel.Action innerAction;

    public void SetSlot(HeroDataModel.Action newAction)
    {
        innerAction = newAction;
        thisName.text = innerAction.Name;
    }

    public void ShowHelp()
    {
        if (LittleHelperWin.Instance != null)
        {
            LittleHelperWin.Instance.ShowTheAction(innerAction);
        }
    }
}

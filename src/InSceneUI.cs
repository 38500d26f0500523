/*
 * Forwards a text to WorldManager's message window as an error, good or neutral message, with one
 * method for each type. When no WorldManager instance exists, the text is dropped.
 */
using UnityEngine;

public class InSceneUI : MonoBehaviour
{
    public void SendErrorMessage(string theText)
    {
        if (WorldManager.Instance != null)
        {
            WorldManager.Instance.WorldMessageAny(theText, MessageTypeWin.ERROR);
        }
    }
    public void SendGoodMessage(string theText)
    {
        if (WorldManager.Instance != null)
        {
            WorldManager.Instance.WorldMessageAny(theText, MessageTypeWin.GOOD);
        }
    }
    public void SendNeutralMessage(string theText)
    {
        if (WorldManager.Instance != null)
        {
            WorldManager.Instance.WorldMessageAny(theText, MessageTypeWin.NEUTRAL);
        }
    }

}

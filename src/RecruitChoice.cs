/*
 * Event hooks that close the recruit panel, either as a hire or as a decline.
 */
using UnityEngine;

public class RecruitChoice : MonoBehaviour
{
    public void EventCloseCharPanelHire()
    {
        RecruitManager.Instance.CloseCharPanel(true);
    }

    public void EventCloseCharPanelFire()
    {
        RecruitManager.Instance.CloseCharPanel(false);
    }
}

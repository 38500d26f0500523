/*
 * Confirmation window for sleeping: GoToSleep hides it and starts the sleep mode, while
 * CancelSleep re-enables the town GUI selection flag and returns to the private room.
 */
using UnityEngine;

public class SleepWindow : MonoBehaviour
{
    public Animator anim;

    public SleepingMode sleeper;

    public void LaunchSleeper()
    {
        this.gameObject.SetActive(true);
    }

    public void GoToSleep()
    {
        this.gameObject.SetActive(false);
        sleeper.LaunchSleepMode();
    }

    public void CancelSleep()
    {
        RinTownBase.GuiSelectionAvailabe = true;
        this.gameObject.SetActive(false);
        NewPrivateRoom.EnterTheRoom();
    }
}

/*
 * Runs the sleep screen. LaunchSleepMode sets a wake time fifteen minutes ahead, marks sleeping
 * and saves; Update counts down to that time and enables the wake button once it passes, while
 * owners of the game can wake at once. Watching an ad ends the wait early. WakeUp heals the party,
 * refills energy to 10, advances the day and saves. The state lives in statics, so
 * CheckResumeSleep can reopen the screen for a sleep still in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SleepingMode : MonoBehaviour
{
    public static SleepingMode Instance;

    public Text currentTime;
    public Text timeUntilAwake;
    public static bool isSleeping = false;

    public static System.DateTime NewDate;

    public Button skipForAdv;
    public Button skipForSp;
    public Button wakeUp;

    public NoSleepWin noSleepW;

    public SleepWindow yesSleepW;

    /// <summary>
    /// Clears the down flag on every player slot and moves each NPC relation one step toward zero:
    /// 3 becomes 2, -2 becomes -1, and 0 stays.
    /// </summary>
    public void HealEveryone()
    {
        foreach (Character person in eMachine.Instance.charSlots_Player)
        {
            person.isDown = false;

            if (person.npc != null)
            {
                if (person.npc.Relation > 0)
                {
                    person.npc.Relation--;
                } else if (person.npc.Relation < 0)
                {
                    person.npc.Relation++;
                }
            }
        }
    }

    /// <summary>
    /// Returns true once the current time has reached checker.
    /// </summary>
    public bool HasTimePassed(System.DateTime checker, System.DateTime compareTo)
    {
        bool check = false;

        if (System.DateTime.Now >= checker)
        {
            check = true;
        }
        return check;
    }

    public void SleepOrNot()
    {
        // Sleeping is refused only while energy is full.
        if (SaveLoad.Energy < 10)
        {
            yesSleepW.GoToSleep();
        } else
        {
            WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmNotTired, MessageTypeWin.ERROR);
        }
       
    }


    public void WatchAdvToSkip()
    {
        // Disabled first so the ad cannot be requested twice while it plays.
        skipForAdv.interactable = false;

        AdManager.Instance.ShowNonSkippableVideo(() =>
        {
            StartCoroutine(OnViewedAd());
        });
    }

    System.Collections.IEnumerator OnViewedAd()
    {
        // The ad callback may arrive while the app is unfocused, so waking waits until focus
        // returns.
        while (!Application.isFocused)
        {
            yield return null;
        }
        // Setting the wake time to now lets Update treat the sleep as finished.
        NewDate = System.DateTime.Now; ;
        WakeUp();
    }

    // Start is called before the first frame update
    public void Start()
    {
        Instance = this;
        IfOwned();
    }

    private void IfOwned()
    {
        if (SaveLoad.GameOwned)
        {
            skipForAdv.gameObject.SetActive(false);
            currentTime.gameObject.SetActive(false);
        }
    }

    public void LaunchSleepMode()
    {
        IfOwned();
        MusicController.Instance.PlayMeThatSong(MusicController.Instance.newGame);
        Debug.Log("Goodnight!");
        this.gameObject.SetActive(true);
        // Fifteen minutes from now; Update counts down against this value.
        NewDate = System.DateTime.Now.AddMinutes(15);
        isSleeping = true;
        skipForAdv.interactable = true;
        skipForSp.interactable = true;
        SaveLoad.Instance.Save();
    }

    public void WakeUp()
    {
        this.gameObject.SetActive(false);
        yesSleepW.gameObject.SetActive(false);
        NewPrivateRoom.EnterTheRoom();
        HealEveryone();
        // 10 is the full value at which SleepOrNot refuses to sleep.
        SaveLoad.Energy = 10;
        SaveLoad.Days++;
        isSleeping = false;
        SaveLoad.Instance.Save();
    }


    public void CheckResumeSleep()
    {
        if (isSleeping)
        {
            ResumeSleepMode();
        }
    }

    public void ResumeSleepMode()
    {
        this.gameObject.SetActive(true);
        skipForAdv.interactable = true;
        skipForSp.interactable = true;
    }

    //*for test
    private void WakeUpRin()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        System.DateTime timeCheck = System.DateTime.Now;
        System.TimeSpan comingUp = NewDate - timeCheck;
        currentTime.text = string.Empty;

        // Owners skip the countdown entirely and can always wake.
        if (SaveLoad.GameOwned)
        {
            wakeUp.interactable = true;
            return;
        }

        if (timeCheck < NewDate && isSleeping)
        {
            // The parts are not zero-padded: 14 minutes and 5 seconds left shows as 0:14:5.
            timeUntilAwake.text = (LocModule.Lm.db.oAwakeIn + " " + comingUp.Hours + ":" + comingUp.Minutes + ":" + comingUp.Seconds) ;
            wakeUp.interactable = false;
        } else
        {
            skipForAdv.interactable = false;
            skipForSp.interactable = false;

            wakeUp.interactable = true;
            timeUntilAwake.text = string.Empty;
            isSleeping = false;
        }
    }
}

/*
 * Runs a timed ad-break screen. RunAdvs shows it with an optional hint at most once every
 * TimeInterval seconds. ShowCommercialBreak plays an interstitial and, once the app has focus
 * again, calls ProgressNext on gZone's gSector if nowGrining is set. Owners of the game skip the
 * break and go straight to that step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Torteria;

public class AdvScreenPlus : MonoBehaviour
{
    public float TimeInterval = 100;
    public float TimeOfLastAdv;
    public Text hintText;

    public void RunAdvs(string AddMessage)
    {
        if (SaveLoad.GameOwned)
        {
            // The object is activated first because a coroutine can only start on an active
            // object. The coroutine runs up to its first yield before CloseThis hides the object.
            gameObject.SetActive(true);
            StartCoroutine(OnViewedAd());
            CloseThis();
            return;
        }
        
        Debug.Log("Commercial break asked at " + Time.time);
        // TimeOfLastAdv starts at 0, so with TimeInterval 100 the first break can show at 100 s
        // and each later one no sooner than 100 s after the previous one.
        if (Time.time >= TimeOfLastAdv + TimeInterval)
        {
            if(AddMessage != string.Empty)
            {
                WorldManager.Instance.WorldMessageAny(AddMessage, MessageTypeWin.GOOD);
                hintText.text = AddMessage;
            }
            else
            {
                hintText.text = string.Empty;
            }

            TimeOfLastAdv = Time.time;

            gameObject.SetActive(true);
            GetComponent<Animator>().Play("Show");
        }
    }

    public string RandomMessage()
    {
        // The integer Range excludes its upper bound, so the index is always valid. The only
        // exception is an empty adMessage list: then the index is 0 and the empty string is
        // returned.
        int index = UnityEngine.Random.Range(0, LocModule.Lm.db.adMessage.Count);
        
        if (index < LocModule.Lm.db.adMessage.Count)
        {
            return LocModule.Lm.db.adMessage[index];
        }
        else
        {
            return string.Empty;
        }
    }
    public void CloseThis()
    {
        gameObject.SetActive(false);
    }

    public void ShowCommercialBreak()
    {
        AdManager.Instance.ShowInterstitial(() => {
            StartCoroutine(OnViewedAd());
        });
    }

    private IEnumerator OnViewedAd()
    {
        // The interstitial takes focus, so progress waits until the app is focused again.
        while (!Application.isFocused)
        {
            yield return null;
        }

        if (KOI.Instance.gZone.nowGrining)
        {
            KOI.Instance.gZone.gSector.ProgressNext();
        }
    }
}

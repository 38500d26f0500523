/*
 * Applies a typed promo code. Two codes each grant currency once per save, recorded through a
 * global trigger, and one clears the team; any other text shows an error message. The window
 * destroys itself after every attempt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PromoCodeManager : MonoBehaviour
{
    /// <summary>
    /// Assigned by PromoCodeActivator when it instantiates this window; nothing here sets it.
    /// </summary>
    public static PromoCodeManager Instance;

    public UnityEngine.UI.InputField codeEnter;

    public void TogglePromoCodeInput()
    {
        if (base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(false);
        }
        else
        {
            base.gameObject.SetActive(true);
        }
    }

    public void EnterTheCode()
    {
        string text = codeEnter.text;
        // Comparisons are exact and case-sensitive, so lowercase input falls through to the error
        // message.
        if (text != null && text == "PIONEER")
        {
            // The trigger makes the grant one-time, and saving right after it persists both the
            // added currency and the trigger together.
            if (!WorldManager.Instance.CheckGlobalStrigger("promo_pioneer"))
            {
                SaveLoad.Tokens += 150;
                WorldManager.Instance.AddGlobalStrigger("promo_pioneer");
                WorldManager.Instance.WorldMessageAny("Promocode applied! (+150 ITC)", MessageTypeWin.GOOD);
                SaveLoad.Instance.Save();
            }
            else
            {
                WorldManager.Instance.WorldMessageAny("Promocode already used in this game.", MessageTypeWin.NEUTRAL);
            }
        }
        else if (text != null && text == "MIDAS")
        {
            if (!WorldManager.Instance.CheckGlobalStrigger("promo_midas"))
            {
                SaveLoad.Coins += 15000;
                WorldManager.Instance.AddGlobalStrigger("promo_midas");
                WorldManager.Instance.WorldMessageAny("Promocode applied! (+15000 coins!)", MessageTypeWin.GOOD);
                SaveLoad.Instance.Save();
            }
            else
            {
                WorldManager.Instance.WorldMessageAny("Promocode already used in this game.", MessageTypeWin.NEUTRAL);
            }
        }
        else if (text != null && text == "CLEAR_TEAM")
        {
            // This path shows no message and does not save.
            RinTeamManager.Instance.ClearTheTeam();
        }
        else
        {
            WorldManager.Instance.WorldMessageAny("Nothing happened...", MessageTypeWin.ERROR);
        }
        // Unity defers Destroy to the end of the frame, so clearing the field on the next line
        // still reaches the live object.
        UnityEngine.Object.Destroy(base.gameObject);
        codeEnter.text = string.Empty;
    }
}

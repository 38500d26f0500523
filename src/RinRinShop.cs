/*
 * Shop panel that shows the roster count and the coin and token balances. ShowMe refreshes the
 * texts, activates the panel and calls LeaveRoomC; HideMe sets GuiSelectionAvailabe, deactivates
 * the panel and enters the room again.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class RinRinShop : MonoBehaviour
{
    //Show text
    public Text descHelpText;
    //Costs
    public Text pTokens;
    public Text pGold;
    public Text pCards;

    //General
    public Character forClone;
    public List<Character> cGuys;

    public Animator onePack;
    public Text charCount;

    public Text mCount;
    public Button backButton;

    public void PageRefresh()
    {
        // The slot total is the length of the player slot array, and the count comes from
        // eMachine.CountCharacters.
        charCount.text = "Characters: " + eMachine.Instance.CountCharacters().ToString() + "/" + eMachine.Instance.charSlots_Player.Length;
        pTokens.text = SaveLoad.Instance.GetTokens().ToString();
        pGold.text = SaveLoad.Instance.GetCoins().ToString();
    }

    public void ShowMe()
    {
        PageRefresh();
        this.gameObject.SetActive(true);
        RinTownBase.Instance.LeaveRoomC();
    }

    public void HideMe()
    {
        RinTownBase.GuiSelectionAvailabe = true;
        this.gameObject.SetActive(false);
        RinTownBase.Instance.RoomEnter();
    }

}

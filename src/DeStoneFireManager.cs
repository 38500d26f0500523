/*
 * Lists the player's characters as UltimateCharSlot entries on roster_panel, and SetChar shows one
 * character's name, sell price, stats text and stones. RefreshData blanks the name, price and
 * stats texts, then MakeUCSList rebuilds charAvailable from eMachine's player slots, destroys the
 * earlier slot objects and spawns one slot per character. Instance is assigned in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeStoneFireManager : MonoBehaviour {

    public UltimateCharSlot UltimateCharSlotPrefab;
    public Transform roster_panel;

    public List<UltimateCharSlot> RosterCreatedSlots = new List<UltimateCharSlot>();

    public static DeStoneFireManager Instance;

    public Text AllInOneText;
    public Text CharName;
    public Text CharPrice;
    public Text CharStones;
    public Text charCount;

    public List<Character> charAvailable = new List<Character>();

    // Use this for initialization
    void Start () {
        Instance = this;
    }

    public void SetChar(string c_stats, string c_name, int c_stones, int c_rank, int c_stars)
    {
        CharName.text = c_name;
        // The sell price is worked out by FireYesNoWin.CountCoinSellPrice from rank and stars.
        CharPrice.text = FireYesNoWin.CountCoinSellPrice(c_rank, c_stars).ToString();
        AllInOneText.text = c_stats;
        CharStones.text = "S-STONES: " + c_stones.ToString();
    }

    public void RefreshData()
    {
        CharName.text = string.Empty;
        CharPrice.text = string.Empty;

        AllInOneText.text = string.Empty;

        MakeUCSList();
    }
    
    void CreateUCS(Character theChar)
    {
        UltimateCharSlot newUCS = Instantiate(this.UltimateCharSlotPrefab, roster_panel);
        RosterCreatedSlots.Add(newUCS);
        newUCS.IsInTeamSlot = false;
        newUCS.innerChar = theChar;
        newUCS.UpdateChar();
    }

    void ClearSlotList()
    {
        foreach (UltimateCharSlot UCS in RosterCreatedSlots)
        {
            // Unity's null check also skips slot objects that are already destroyed.
            if (UCS != null)
                Destroy(UCS.gameObject);
        }
    }

    void MakeUCSList()
    {
        ListAvailableChars();

        ClearSlotList();

        foreach (Character charInfo in charAvailable)
        {
            CreateUCS(charInfo);
        }
    }

    public int GetCharactersCount()
    {
        int count = 0;

        foreach (Character pcSlot in eMachine.Instance.charSlots_Player)
        {
            // A player slot counts as filled when its name is not empty.
            if (pcSlot.name != string.Empty)
            {
                count++;
            }
        }
        return count;
    }

    public void ListAvailableChars()
    {
        charAvailable.Clear();
        int listLen = 0;
        foreach (Character pcSlot in eMachine.Instance.charSlots_Player)
        {
            if (pcSlot.name != string.Empty)
            {
                charAvailable.Add(pcSlot);
                listLen++;
            }
        }

        // Shows the count against a fixed 30, for example "Characters: 12/30".
        charCount.text = "Characters: " + listLen + "/" + 30;
    }
}

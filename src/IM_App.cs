/*
 * Runs a sell screen for one item category at a time. The items come from eMachine's slot arrays
 * and each one is shown as an IM_Button row; the player toggles rows and then sells the selection
 * for coins or tokens. UpdateList rebuilds the rows and puts every listed item into itemBuffer.
 * UpdateSelected then empties that buffer and lets each selected row add itself back. Every public
 * entry point calls UpdateList before UpdateSelected, so itemBuffer ends up holding just the
 * selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class IM_App : MonoBehaviour
{
    public static IM_App Instance;
    public Text total_cost_text;
    public Text items_count_text;

    /// <summary>
    /// IM_Button.CheckBuffStatus adds to this list, and it holds only the selection after
    /// UpdateSelected has run.
    /// </summary>
    public List<Object> itemBuffer = new List<Object>();
    /// <summary>
    /// Coin total of the selected rows, reset by UpdateSelected and summed by each selected button;
    /// token_cost below works the same way.
    /// </summary>
    public int total_cost;
    public Text total_tokencost_text;
    public Image trade_for_tokens;
    public int token_cost;
    public Button SellAll;

    public itemType_NEW currentType;

    public IM_Button im_button_prefab;
    public List<GameObject> createdButtons = new List<GameObject>();
    public Transform item_list;
    /// <summary>
    /// Counts the rows made since the last ClearList, which are the items with a non-empty name.
    /// </summary>
    public int AvailableItemCount;

    public Sprite coin_sale;
    public Sprite token_sale;

    public SimpleInfo quickInfo;

    /// <summary>
    /// Credits the totals first, then blanks each buffered item by cloning the category's null
    /// template into it and clearing its name. The rebuild afterwards leaves those items out
    /// because UpdateList skips empty names. The new rows start unselected, so the totals return to
    /// 0.
    /// </summary>
    public void SellAllSelected()
    {
        SaveLoad.Coins = SaveLoad.Coins + total_cost;
        SaveLoad.Tokens = SaveLoad.Tokens + token_cost;

        switch (currentType)
        {
            case itemType_NEW.CUSTOM_WEAPON:
                foreach (var temp in itemBuffer)
                {
                    (temp as Weapon).eClone(eGenerator.Instance.nullWeapon);
                    (temp as Weapon).name = string.Empty;
                };
                break;
            case itemType_NEW.WEAPON:
                foreach (var temp in itemBuffer)
                {
                    (temp as Weapon).eClone(eGenerator.Instance.nullWeapon);
                    (temp as Weapon).name = string.Empty;
                };
                break;
            case itemType_NEW.MAGIC:
                foreach (var temp in itemBuffer)
                {
                    (temp as Magic).eClone(eGenerator.Instance.nullMagic);
                    (temp as Magic).name = string.Empty;
                };
                break;
            case itemType_NEW.DEVICE:
                foreach (var temp in itemBuffer)
                {
                    (temp as Device).eClone(eGenerator.Instance.nullDevice);
                    (temp as Device).name = string.Empty;
                };
                break;
        }
        UpdateList();
        UpdateSelected();
    }

    /// <summary>
    /// The object is also pushed into itemBuffer, which UpdateSelected clears later. no_owner
    /// receives the result of CheckOwnership, and a false value shows the row's equipped marker,
    /// which blocks selection in ChangeSelection.
    /// </summary>
    private void AddToList(string iName, Object this_object, bool no_owner, int coster, bool isCrafted, Sprite iIcon, int StarData)
    {
        itemBuffer.Add(this_object);
        GameObject Newbutton = Instantiate(im_button_prefab.gameObject, item_list);
        IM_Button IM_TheBut = Newbutton.GetComponent<IM_Button>();
        createdButtons.Add(Newbutton);
        IM_TheBut.i_container = this_object;
        IM_TheBut.InstalData(iName, coster, isCrafted, iIcon, StarData);
        if(!no_owner)
        {IM_TheBut.i_equipped.SetActive(true);}
        AvailableItemCount = AvailableItemCount + 1;
    }

    /// <summary>
    /// Maps a UI index to a category: 1 is crafted weapons (the only one showing the token image),
    /// 2 is weapons, 3 is devices and 4 is magic. Any other index hides the token image and
    /// refreshes the selection, and keeps the current list.
    /// </summary>
    public void SetCategI(int this_one)
    {
        trade_for_tokens.gameObject.SetActive(false);
        switch (this_one)
        {
            case 1:
                trade_for_tokens.gameObject.SetActive(true);
                SetCateg(itemType_NEW.CUSTOM_WEAPON);
                break;
            case 2:
                SetCateg(itemType_NEW.WEAPON);
                break;
            case 3:
                SetCateg(itemType_NEW.DEVICE);
                break;
            case 4:
                SetCateg(itemType_NEW.MAGIC);
                break;
        }

        UpdateSelected();
    }
    private void SetCateg(itemType_NEW that_one)
    {
        currentType = that_one;
        UpdateList();
    }

    /// <summary>
    /// The counter shows listed items against slot count. For example, 3 named weapons in 10 slots
    /// gives "Weapons: 3/10", and a type with no case gives "items: 0/0".
    /// </summary>
    private void UpdateList()
    {
        ClearList();
        string listTypeName = "items";
        int max_allowed = 0;

        switch (currentType)
        {
            case itemType_NEW.WEAPON:
                listTypeName = "Weapons";
                max_allowed = eMachine.Instance.standartWaeponSlots_Player.Length;
                foreach (var temp in eMachine.Instance.standartWaeponSlots_Player)
                {
                    Weapon tempWeap = (Weapon)temp;
                    if (tempWeap.name != string.Empty)
                    {
                        // The star count is passed both as the price base and as the number of lit
                        // stars.
                        AddToList(tempWeap.name, tempWeap, eMachine.Instance.CheckOwnership(tempWeap), tempWeap.starz, false, tempWeap.icon, tempWeap.starz);
                    }
                };
                break;
            case itemType_NEW.CUSTOM_WEAPON:
                {
                    listTypeName = "Crafted weapons";
                    max_allowed = eMachine.Instance.weaponSlots_Player.Length;
                    foreach (var temp in eMachine.Instance.weaponSlots_Player)
                    {
                        Weapon tempWeap = (Weapon)temp;
                        if (tempWeap.name != string.Empty)
                        {
                            // Only this category passes isCrafted true, so its rows are priced in
                            // tokens instead of coins.
                            AddToList(tempWeap.name, tempWeap, eMachine.Instance.CheckOwnership(tempWeap), tempWeap.starz, true, tempWeap.icon, tempWeap.starz);
                        }
                    };
                };
                break;
            case itemType_NEW.DEVICE:
                {
                    listTypeName = "Devices";
                    max_allowed = eMachine.Instance.standartDeviceSlots_Player.Length;
                    foreach (var temp in eMachine.Instance.standartDeviceSlots_Player)
                    {
                        Device tempDev = (Device)temp;
                        if (tempDev.name != string.Empty)
                        {
                            AddToList(tempDev.name, tempDev, eMachine.Instance.CheckOwnership(tempDev), tempDev.starz, false, tempDev.icon, tempDev.starz);
                        }
                    };
                };
                break;
            case itemType_NEW.MAGIC:
                {
                    listTypeName = "Magic";
                    max_allowed = eMachine.Instance.standartMagicSlots_Player.Length;
                    foreach (var temp in eMachine.Instance.standartMagicSlots_Player)
                    {
                        Magic tempMagic = (Magic)temp;
                        if (tempMagic.name != string.Empty)
                        {
                            AddToList(tempMagic.name, tempMagic, eMachine.Instance.CheckOwnership(tempMagic), tempMagic.starz, false, tempMagic.icon, tempMagic.starz);
                        }
                    };
                };
                break;
        }
        items_count_text.text = listTypeName + ": " + AvailableItemCount.ToString()+"/"+ max_allowed.ToString();
    }

    /// <summary>
    /// Clearing createdButtons matters because Unity defers Destroy to the end of the frame; stale
    /// entries would otherwise still be asked for their selection.
    /// </summary>
    private void ClearList()
    {
        AvailableItemCount = 0;
        foreach (GameObject b in createdButtons)
        {
            Destroy(b);
        }
        createdButtons.Clear();
    }

    /// <summary>
    /// Recomputes the selection from zero: each current row's CheckBuffStatus adds its item and
    /// prices back in if that row is selected.
    /// </summary>
    public void UpdateSelected()
    {
        total_cost = 0;
        token_cost = 0;
        itemBuffer.Clear();
        foreach(GameObject b in createdButtons)
        {
            b.GetComponent<IM_Button>().CheckBuffStatus();
        }

        total_cost_text.text = total_cost.ToString();
        total_tokencost_text.text = token_cost.ToString();
    }

    public void AppClose()
    {
    }

    public void WinDeactivated()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Closes the other panels before showing this one, then rebuilds the list and the selection
    /// from the current slots.
    /// </summary>
    public void AppOpen()
    {
        UltimateMenuController.Instance.ClosePanels();
        gameObject.SetActive(true);
        UpdateList();
        UpdateSelected();
    }
}

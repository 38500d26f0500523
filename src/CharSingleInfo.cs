using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The character sheet, opened from a crew card (UltimateCharSlot.GetInfoOnChar) as one copy of
/// KOI.cInfoPrefab. currentChar is the character shown; the equip pickers, the stat upgrade
/// panel and the skill help window inside it all work on it.
/// </summary>
public class CharSingleInfo : MonoBehaviour
{
    public static CharSingleInfo Instance;

    public static Character currentChar;

    public LittleHelperWin helper;
    public CharInfoStats forInfo;

    public Text charName;
    public Image charIcon;
    public Text charRank;
    public StarBarController starz;

    public Text weaponName;
    public Image weaponIcon;
    /// <summary>
    /// Magic for a mage, device for anyone else.
    /// </summary>
    public Text magTechName;
    public Image magTechIcon;

    public List<pSkill> skills = new List<pSkill>();

    public WeaponEquip weaponEquip;
    public DeviceEquip deviceEquip;
    public MagicEquip magicEquip;
    public StatUpperMain statUpper;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows character on the sheet and makes it the current character.
    /// </summary>
    public void GetPrivateInfo(Character character)
    {
        currentChar = character;

        charName.text = character.name;
        charIcon.sprite = character.icon;
        charRank.text = character.pData.rank.ToString();
        starz.SetStars(character.starz);

        ShowItem(character.weapon, weaponName, weaponIcon);
        if (character.isMage)
        {
            ShowItem(character.magic, magTechName, magTechIcon);
        }
        else
        {
            ShowItem(character.device, magTechName, magTechIcon);
        }

        // One row per skill action; rows beyond them are hidden.
        for (int i = 0; i < skills.Count; i++)
        {
            if (character.skill != null && i < character.skill.actions.Count)
            {
                skills[i].SetSkill(character.skill.actions[i]);
                skills[i].gameObject.SetActive(true);
            }
            else
            {
                skills[i].gameObject.SetActive(false);
            }
        }

        forInfo.SoftUpdate();
        // The S-stones button follows the upgrades left to the character shown.
        statUpper.opencloseUM.interactable = character.CanUpgrade();
    }

    /// <summary>
    /// Hides the weapon, device and magic pickers.
    /// </summary>
    public void CloseInv()
    {
        weaponEquip.CloseThis();
        deviceEquip.CloseThis();
        magicEquip.CloseThis();
    }

    /// <summary>
    /// Hides every window of the sheet: the pickers, the stat upgrade panel and the help window.
    /// </summary>
    public void CloseAllWindows()
    {
        CloseInv();
        statUpper.CloseUM();
        helper.CloseThis();
    }

    /// <summary>
    /// Shows the next (or, backwards, the previous) named crew member in roster order, wrapping
    /// around at either end.
    /// </summary>
    public void NextChar(bool forward)
    {
        List<Character> crew = new List<Character>();
        foreach (Character c in eMachine.Instance.charSlots_Player)
        {
            if (c.name != string.Empty)
            {
                crew.Add(c);
            }
        }

        int i = crew.IndexOf(currentChar) + (forward ? 1 : -1);
        if (i >= crew.Count)
        {
            i = 0;
        }
        if (i < 0)
        {
            i = crew.Count - 1;
        }
        // The S-stones panel works on the character it was opened for, so it closes.
        statUpper.CloseUM();
        GetPrivateInfo(crew[i]);
    }

    /// <summary>
    /// An empty hand shows no name and hides the icon.
    /// </summary>
    void ShowItem(ItemBase item, Text itemName, Image itemIcon)
    {
        if (item != null)
        {
            itemName.text = item.name;
            itemIcon.sprite = item.icon;
            itemIcon.gameObject.SetActive(true);
        }
        else
        {
            itemName.text = string.Empty;
            itemIcon.gameObject.SetActive(false);
        }
    }
}

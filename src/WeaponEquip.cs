/*
 * Weapon selection pane for the character in CharSingleInfo.currentChar. SetFilter picks the
 * crafted category or one stat and highlights its button, and UpdateAllSlots rebuilds the weapon
 * list and replaces the slot objects, choosing the base or crafted prefab per weapon. The first
 * slot's ShowInfo then both displays and equips its weapon. SetCurrentWeapon fills the detail
 * area, and EquipThisWeapon writes current_weapon to the character. Slots call back through the
 * static Instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponEquip : MonoBehaviour
{
    public WeaponSlotEquip prefab_weapon_base;
    public WeaponSlotEquip prefab_weapon_craft;
    public Transform actions_content;
    public Text w_name_info;
    public Text w_damage;
    public Text crafted_by;
    public Image w_icon_type;
    public Text stat_based;
    public theStat w_filter;
    /// <summary>
    /// When true, the list ignores w_filter and includes owned weapons of any stat from the player
    /// weapon slots.
    /// </summary>
    public bool crafted_filter = false;
    public Button btnCrafted;
    public Button btnStr;
    public Button btnDex;
    public Button btnPer;
    public Button btnMnd;
    public Color CategoryOn;
    public Color CategoryOff;

    public static WeaponEquip Instance;

    /// <summary>
    /// Slot objects created by UpdateAllSlots, which destroys them and clears this list on every
    /// rebuild.
    /// </summary>
    private List<WeaponSlotEquip> existing_slots = new List<WeaponSlotEquip>();

    public Weapon current_weapon;
    public List<Image> starz = new List<Image>();

    public Sprite starNO;
    public Sprite starYES;

    /// <summary>
    /// Rebuilt by MakeAList with the equipped weapon first and then the default weapon, followed by
    /// owned weapons that pass the filter.
    /// </summary>
    private List<Weapon> currentFilterWeapon = new List<Weapon>();
    public List<WeaponSkillSlot> show_actions = new List<WeaponSkillSlot>();

    /// <summary>
    /// A stat not covered by the switch leaves the previous stat text in place.
    /// </summary>
    public void SetCurrentWeapon(Weapon the_weapon)
    {
        current_weapon = the_weapon;


        w_name_info.text = the_weapon.name;
        w_icon_type.sprite = the_weapon.icon;


        switch (the_weapon.the_stat)
        {
            case theStat.STR:
                stat_based.text = "STR";
                break;

            case theStat.PER:
                stat_based.text = "PER";
                break;

            case theStat.DEX:
                stat_based.text = "DEX";
                break;

            case theStat.MND:
                stat_based.text = "MND";
                break;
        }

        if (the_weapon.isCrafted)
        {
            crafted_by.text = "Crafted by SteamPirates";
        }
        else
        {
            crafted_by.text = string.Empty;
        }

        // A star image is lit when its 1-based position is at most the weapon's starz. For
        // example, 5 images and starz 3 give three lit and two unlit.
        foreach (Image item_star in starz)
        {
            if (starz.IndexOf(item_star) + 1 > the_weapon.starz)
            {
                item_star.sprite = starNO;
            }
            else
            {
                item_star.sprite = starYES;
            }
        }

        // All action slots are hidden first, and then one slot per weapon action is shown by
        // index. show_actions therefore needs at least as many entries as the weapon has actions.
        foreach (WeaponSkillSlot _wss in show_actions)
        {
            _wss.gameObject.SetActive(false);
        }

        foreach (HeroDataModel.Action action in current_weapon.actions)
        {
            int index = current_weapon.actions.IndexOf(action);
            show_actions[index].actionIn = action;
            show_actions[index].skill_name.text = action.Name;
            show_actions[index].gameObject.SetActive(true);
        }


    }
    /// <summary>
    /// Re-reading the character into the info pane shows the new weapon at once.
    /// </summary>
    public void EquipThisWeapon()
    {
        CharSingleInfo.currentChar.weapon = current_weapon;
        CharSingleInfo.Instance.GetPrivateInfo(CharSingleInfo.currentChar);
    }

    public void CloseThis()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens on the STR filter (1). The rebuild inside SetFilter already shows the first slot, and
    /// the call after it shows that slot's weapon again.
    /// </summary>
    public void LoadThis()
    {
        CharSingleInfo.Instance.CloseAllWindows();
        gameObject.SetActive(true);
        SetFilter(1);
        if (existing_slots[0]!=null) SetCurrentWeapon(existing_slots[0].weaponIn);
    }

    void ClearCategButtons()
    {
        btnCrafted.targetGraphic.color = CategoryOff;
        btnStr.targetGraphic.color = CategoryOff;
        btnDex.targetGraphic.color = CategoryOff;
        btnPer.targetGraphic.color = CategoryOff;
        btnMnd.targetGraphic.color = CategoryOff;
    }

    /// <summary>
    /// Codes: 0 crafted, 1 STR, 2 DEX, 3 PER, 4 MND. Any other value leaves the filter and button
    /// colours unchanged but still rebuilds the slots.
    /// </summary>
    public void SetFilter(int the_filter)
    {

        switch (the_filter)
        {
            case 0:
                crafted_filter = true;
                MakeAList();

                ClearCategButtons();
                btnCrafted.targetGraphic.color = CategoryOn;
                break;

            case 1:
                crafted_filter = false;
                w_filter = theStat.STR;
                MakeAList();

                ClearCategButtons();
                btnStr.targetGraphic.color = CategoryOn;
                break;

            case 2:
                crafted_filter = false;
                w_filter = theStat.DEX;
                MakeAList();

                ClearCategButtons();
                btnDex.targetGraphic.color = CategoryOn;
                break;

            case 3:
                crafted_filter = false;
                w_filter = theStat.PER;
                MakeAList();

                ClearCategButtons();
                btnPer.targetGraphic.color = CategoryOn;
                break;

            case 4:
                crafted_filter = false;
                w_filter = theStat.MND;
                MakeAList();

                ClearCategButtons();
                btnMnd.targetGraphic.color = CategoryOn;
                break;

        }

        UpdateAllSlots();
    }

    /// <summary>
    /// The list is built only from weapons with a non-empty name that eMachine reports as owned.
    /// Stat filters search both the player and standard slot lists, while the crafted filter
    /// searches only the player slots.
    /// </summary>
    public void MakeAList()
    {
        currentFilterWeapon.Clear();
        if (CharSingleInfo.currentChar != null) currentFilterWeapon.Add(CharSingleInfo.currentChar.weapon);
        if ((CharSingleInfo.currentChar.weapon != eMachine.Instance.defaultWeapon)) currentFilterWeapon.Add(eMachine.Instance.defaultWeapon);

        if (crafted_filter)
        {
            foreach (Weapon wep in eMachine.Instance.weaponSlots_Player)
            {
                if (wep.name != string.Empty)
                    if (eMachine.Instance.CheckOwnership(wep))
                        currentFilterWeapon.Add(wep);
            }
        }
        else
        {
            foreach (Weapon wep in eMachine.Instance.weaponSlots_Player)
            {
                if (wep.the_stat == w_filter) if (wep.name != string.Empty)
                             if (eMachine.Instance.CheckOwnership(wep))
                        currentFilterWeapon.Add(wep);
            }

            foreach (Weapon wep in eMachine.Instance.standartWaeponSlots_Player)
            {
                if (wep.the_stat == w_filter)
                    if (wep.name != string.Empty)  
                if (eMachine.Instance.CheckOwnership(wep))
                        currentFilterWeapon.Add(wep);
            }
        }
    }

    void ListClearAll()
    {
        foreach (WeaponSlotEquip item in existing_slots)
        {
            Destroy(item.gameObject);
        }
        existing_slots.Clear();
    }

    /// <summary>
    /// Creates at most 30 slots, so 34 matching weapons would show only the first 30. Slot 0 is
    /// then shown, and because the list starts with the equipped weapon, this re-equips the current
    /// weapon.
    /// </summary>
    public void UpdateAllSlots()
    {
        MakeAList();
        ListClearAll();
		int slotsIndex = 0;
        for (int i = 0; i < 30; i++)
        {
            if (slotsIndex < currentFilterWeapon.Count)
            {
                WeaponSlotEquip prefab = prefab_weapon_base;
                // Crafted weapons use the crafted prefab and all others use the base prefab.
                if (currentFilterWeapon[slotsIndex].isCrafted) prefab = prefab_weapon_craft;

                WeaponSlotEquip new_add = Instantiate(prefab.gameObject.GetComponent<WeaponSlotEquip>(), actions_content);
                new_add.MakeAWeapon(currentFilterWeapon[slotsIndex]);
                existing_slots.Add(new_add);
                slotsIndex++;
            }
        }
        existing_slots[0].ShowInfo();
    }



    private void Awake()
    {
        Instance = this;
    }



}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Magic picker for the character shown in CharSingleInfo, the magic twin of DeviceEquip: the
/// character's own magic first, then every named inventory magic no named character holds.
/// </summary>
public class MagicEquip : MonoBehaviour
{
    public MagicSlotEquip prefab_magic_base;
    public Transform actions_content;

    public Text w_name_info;
    public Image w_icon_type;

    public static MagicEquip Instance;

    public Magic current_magic;

    public Sprite starNO;
    public Sprite starYES;
    public GameObject infoPanel;

    private List<MagicSlotEquip> existing_slots = new List<MagicSlotEquip>();
    public List<Image> starz = new List<Image>();

    private List<Magic> currentMagic = new List<Magic>();

    public List<WeaponSkillSlot> show_actions = new List<WeaponSkillSlot>();

    /// <summary>
    /// Null clears the preview to an empty name, the null icon, unlit stars and no actions.
    /// Otherwise it shows the magic's name, icon, stars and actions.
    /// </summary>
    public void SetCurrentMagic(Magic the_magic)
    {
        if (the_magic == null)
        {
            current_magic = null;
            w_icon_type.sprite = iconMaster.Instance.null_ICON;
            w_name_info.text = string.Empty;

            foreach (Image stx in starz)
            {
                stx.sprite = starNO;
            }

            foreach (WeaponSkillSlot was in show_actions)
            {
                was.gameObject.SetActive(false);
            }
        }
        else
        {
            current_magic = the_magic;

            w_name_info.text = the_magic.name;
            w_icon_type.sprite = the_magic.icon;

            foreach (Image stx in starz)
            {
                // Star i is lit when i + 1 <= starz.
                if (starz.IndexOf(stx) + 1 > the_magic.starz)
                {
                    stx.sprite = starNO;
                }
                else
                {
                    stx.sprite = starYES;
                }
            }

            foreach (WeaponSkillSlot was in show_actions)
            {
                was.gameObject.SetActive(false);
            }

            // Action i goes into show_actions[i], so a magic must not have more actions than there
            // are show_actions entries.
            foreach (HeroDataModel.Action action in current_magic.actions)
            {
                int id = current_magic.actions.IndexOf(action);
                show_actions[id].actionIn = action;
                show_actions[id].skill_name.text = action.Name;
                show_actions[id].gameObject.SetActive(true);
            }
        }
    }

    public void EquipThisMagic()
    {
        CharSingleInfo.currentChar.magic = current_magic;
        CharSingleInfo.Instance.GetPrivateInfo(CharSingleInfo.currentChar);
    }

    public void CloseThis()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Other character windows are closed before this screen opens.
    /// </summary>
    public void LoadThis()
    {
        CharSingleInfo.Instance.CloseAllWindows();

        this.gameObject.SetActive(true);

        MakeAList();
        UpdateAllSlots();

        if (existing_slots.Count > 0 && existing_slots[0] != null && CharSingleInfo.currentChar.magic != null)
        {
            this.SetCurrentMagic(existing_slots[0].magicIn);
        }
    }

    /// <summary>
    /// The current character's magic is added first, so it always lands in slot 0. The ownership
    /// check then keeps it out of the inventory part of the list.
    /// </summary>
    public void MakeAList()
    {
        currentMagic.Clear();

        if (CharSingleInfo.currentChar.magic != null)
        {
            currentMagic.Add(CharSingleInfo.currentChar.magic);
        }

        foreach (Magic mag in eMachine.Instance.standartMagicSlots_Player)
        {
            if (mag.name != string.Empty)
            {
                if (eMachine.Instance.CheckOwnership(mag))
                {
                    currentMagic.Add(mag);
                }
            }
        }
    }

    private void ListClearAll()
    {
        foreach (MagicSlotEquip slot in existing_slots)
        {
            Destroy(slot.gameObject);
        }

        existing_slots.Clear();
    }

    public void UpdateAllSlots()
    {
        this.MakeAList();
        this.ListClearAll();

        // At most 60 slots are built; any magic beyond that is not listed.
        for (int i = 0; i < currentMagic.Count && i < 60; i++)
        {
            MagicSlotEquip newGUY = Instantiate(prefab_magic_base, actions_content);
            newGUY.MakeAMagic(currentMagic[i]);
            existing_slots.Add(newGUY);
        }

        // Slot 0 holds the current character's magic, so this re-selects and re-equips it.
        if (CharSingleInfo.currentChar.magic != null)
        {
            existing_slots[0].ShowInfo();
        }
    }

    /// <summary>
    /// Slot buttons reach this screen through Instance, so it must exist before any slot is
    /// clicked.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
}

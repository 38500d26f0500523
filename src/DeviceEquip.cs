/*
 * Drives the device-equip window for the character currently open in CharSingleInfo. LoadThis
 * builds a list of candidate devices, with the character's own device first and then unowned
 * standard devices, and spawns one DeviceSlotEquip per entry. Clicking a slot calls back into
 * SetCurrentDevice and EquipThisDevice, which update the info area and assign the device. Slots
 * reach this window through the static Instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeviceEquip : MonoBehaviour
{
    public DeviceSlotEquip prefab_device_base;
    public Transform actions_content;

    public Text w_name_info;
    public Image w_icon_type;

    public static DeviceEquip Instance;

    public Device current_device;

    public Sprite starNO;
    public Sprite starYES;
    public GameObject infoPanel;

    /// <summary>
    /// Slots spawned by UpdateAllSlots, destroyed and rebuilt on every refresh, so slot 0 always
    /// shows the first entry of shownDevices.
    /// </summary>
    private List<DeviceSlotEquip> existing_slots = new List<DeviceSlotEquip>();
    public List<Image> starz = new List<Image>();

    /// <summary>
    /// Candidate devices rebuilt by MakeAList; when the character wears a device with a non-null
    /// name, that device sits at index 0.
    /// </summary>
    private List<Device> shownDevices = new List<Device>();

    public List<WeaponSkillSlot> show_actions = new List<WeaponSkillSlot>();

    /// <summary>
    /// Fills the info area from a device, or resets it to the null icon, an empty name and unlit
    /// stars when given null.
    /// </summary>
    public void SetCurrentDevice(Device the_device)
    {
        if (the_device == null)
        {
            current_device = null;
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
            current_device = the_device;

            w_name_info.text = the_device.name;
            w_icon_type.sprite = the_device.icon;

            // Star i (zero-based) is lit while i + 1 <= the device's starz, so with five star
            // images and starz 3 the first three show starYES and the last two starNO.
            foreach (Image stx in starz)
            {
                if (starz.IndexOf(stx) + 1 > the_device.starz)
                {
                    stx.sprite = starNO;
                }
                else
                {
                    stx.sprite = starYES;
                }
            }

            // All action slots are hidden first so that slots left over from a device with more
            // actions do not stay visible.
            foreach (WeaponSkillSlot was in show_actions)
            {
                was.gameObject.SetActive(false);
            }

            // Each action fills the show_actions entry at its own index, so show_actions needs at
            // least as many entries as the device has actions.
            foreach (HeroDataModel.Action action in current_device.actions)
            {
                int id = current_device.actions.IndexOf(action);
                show_actions[id].actionIn = action;
                show_actions[id].skill_name.text = action.Name;
                show_actions[id].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Assigns the selected device, possibly null, to the open character and then refreshes that
    /// character's info view.
    /// </summary>
    public void EquipThisDevice()
    {
        if (current_device == null) CharSingleInfo.currentChar.device = null;
        CharSingleInfo.currentChar.device = current_device;
        CharSingleInfo.Instance.GetPrivateInfo(CharSingleInfo.currentChar);
    }

    public void CloseThis()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Other character windows are closed before this one is shown, and the candidate list and
    /// slots are rebuilt each time it opens.
    /// </summary>
    public void LoadThis()
    {
        CharSingleInfo.Instance.CloseAllWindows();

        this.gameObject.SetActive(true);

        MakeAList();
        UpdateAllSlots();

        // Preselects slot 0 only when the character already wears a device; MakeAList put that
        // device first, so it is the one highlighted.
        if (existing_slots.Count > 0 && existing_slots[0] != null && CharSingleInfo.currentChar.device != null)
        {
            this.SetCurrentDevice(existing_slots[0].deviceIn);
        }
    }

    /// <summary>
    /// Returns false when any player character slot with a non-empty name holds this exact device
    /// reference, and true otherwise, including when there are no slots.
    /// </summary>
    public bool CheckOwnership(Device checker)
    {
        bool toReturn = true;
        foreach (Character cr in eMachine.Instance.charSlots_Player)
        {
            if (cr.name != string.Empty)
            {
                if (cr.device == checker)
                {
                    toReturn = false;
                }
            }
        }
        return toReturn;
    }

    public void MakeAList()
    {
        shownDevices.Clear();

        if (CharSingleInfo.currentChar.device != null)
        {
            if(CharSingleInfo.currentChar.device.name != null)
            {
                shownDevices.Add(CharSingleInfo.currentChar.device);
            }
            
        }

        // Standard devices with an empty name are skipped, as are those CheckOwnership finds on a
        // named character.
        foreach (Device dev in eMachine.Instance.standartDeviceSlots_Player)
        {
            if (dev.name != string.Empty)
            {
                if(CheckOwnership(dev) == true)
                {
                   shownDevices.Add(dev);
                }
            }
        }
    }

    private void ListClearAll()
    {
        foreach (DeviceSlotEquip slot in existing_slots)
        {
            Destroy(slot.gameObject);
        }

        existing_slots.Clear();
    }

    public void UpdateAllSlots()
    {
        this.MakeAList();
        this.ListClearAll();

        int iD = 0;

        // At most 60 slots are made, so with 75 candidates only the first 60 get slots.
        for (int i = 0; i < 60; i++)
        {
            if (iD < shownDevices.Count)
            {
                DeviceSlotEquip newSlot = Instantiate(prefab_device_base.gameObject.GetComponent<DeviceSlotEquip>(), actions_content);
                newSlot.MakeADevice(shownDevices[iD]);
                existing_slots.Add(newSlot);

                iD++;
            }
        }

        // ShowInfo also equips, so this re-selects the character's current device in slot 0 and
        // equips it again.
        if (CharSingleInfo.currentChar.device != null)
        {
            existing_slots[0].ShowInfo();
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}

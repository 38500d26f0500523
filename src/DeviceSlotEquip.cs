/*
 * Represents one entry in the device-equip list: MakeADevice fills the icon, name and stars from a
 * device, and ShowInfo hands that device to DeviceEquip.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DeviceSlotEquip : MonoBehaviour
{
    public Device deviceIn;

    public Image w_icon;
    public List<Image> starz;
    public Text w_name;

    public Sprite starNO;
    public Sprite starYES;

    /// <summary>
    /// Selecting a slot shows the device description and also equips it at once, because
    /// EquipThisDevice runs at the end whether or not deviceIn is null.
    /// </summary>
    public void ShowInfo()
    {
        DeviceEquip.Instance.SetCurrentDevice(deviceIn);

        if (deviceIn != null)
        {
            ItemDescSingleCrator.textToShow.text = LocModule.MakeItemDescription(deviceIn);
            DeviceEquip.Instance.infoPanel.SetActive(true);
        }
        else
        {
            DeviceEquip.Instance.infoPanel.SetActive(false);
        }

        DeviceEquip.Instance.EquipThisDevice();
    }

    public void MakeADevice(Device device)
    {
        deviceIn = device;
        w_icon.sprite = device.icon;
        w_name.text = device.name;

        // Uses the same rule as DeviceEquip, where star i is lit when i + 1 <= device.starz.
        foreach (Image stx in starz)
        {
            if (starz.IndexOf(stx) + 1 > device.starz)
            {
                stx.sprite = starNO;
            }
            else
            {
                stx.sprite = starYES;
            }
        }
    }




}

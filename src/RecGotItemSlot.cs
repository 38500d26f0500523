/*
 * Shows one equipment reward as a name and icon, and keeps the item with its reward type so that
 * PickContent can later branch on the type that SetSlot recorded.
 */
using UnityEngine.UI;
using UnityEngine;

public class recGotItemSlot : MonoBehaviour
{
    public Image icon;
    public Text itemName;
    public rewardType rewardIs;

    private Weapon inWeapon;
    private Device inDevice;
    private Magic inMagic;

    /// <summary>
    /// iType chooses which cast runs, so inItem must really be a Weapon, Device or Magic to match
    /// it, or the cast throws InvalidCastException. A type outside these three only records
    /// rewardIs and leaves the text and icon as they were.
    /// </summary>
    public void SetSlot(Object inItem, rewardType iType)
    {
        rewardIs = iType;

        if (iType == rewardType.WEAPON)
        {
            inWeapon = (Weapon)inItem;
            itemName.text = inWeapon.name;
            icon.sprite = inWeapon.icon;
        }
        if (iType == rewardType.DEVICE)
        {
            inDevice = (Device)inItem;
            itemName.text = inDevice.name;
            icon.sprite = inDevice.icon;
        }
        if (iType == rewardType.MAGIC)
        {
            inMagic = (Magic)inItem;
            itemName.text = inMagic.name;
            icon.sprite = inMagic.icon;
        }
    }

    /// <summary>
    /// Branches on the rewardIs value stored by SetSlot, so SetSlot has to run first.
    /// </summary>
    public void PickContent()
    {
      
        if (rewardIs == rewardType.WEAPON)
        {
            PickWeapon();
        }
        if (rewardIs == rewardType.DEVICE)
        {
           
        }
        if (rewardIs == rewardType.MAGIC)
        {
            
        }
    }

    public void PickWeapon()
    {
        
    }
}

/*
 * Describes one craftable extractor entry. Its item type comes from whichever extractor reference
 * is set, and its availability comes from the player's saved blueprint entry whose ID matches
 * eBlueprint.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ExtractorItem : MonoBehaviour
{
    public string eName;

    public Sprite eItemIcon;
    public sNum eBlueprint;

    public Weapon WeaponExtractor;
    public Device DeviceExtractor;
    public Magic MagicExtractor;

    public itemType_NEW GetItemType()
    {
        // Checked in the order weapon, device, magic; with none set, the type is CUSTOM_WEAPON.
        if(WeaponExtractor != null)
        {
            return itemType_NEW.WEAPON;
        }
        else if (DeviceExtractor != null)
        {
            return itemType_NEW.DEVICE;
        }
        else if (MagicExtractor != null)
        {
            return itemType_NEW.MAGIC;
        }
        else
        {
            return itemType_NEW.CUSTOM_WEAPON;
        }
    }

    public bool CanBeCreated()
    {

        // True when any matching blueprint entry holds at least one; no matching entry means
        // false.
        foreach (var item in SaveLoad.Instance.Blueprints)
        {
            if(item.sNumID == eBlueprint.sNumID)
            {
                if(item.sNumAmount >= 1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public int GetPlayerAmount()
    {
        // Returns the first matching entry's amount, or 0 when no entry matches.
        foreach (var item in SaveLoad.Instance.Blueprints)
        {
            if (item.sNumID == eBlueprint.sNumID)
            {
                return item.sNumAmount;
            }
        }

        return 0;
    }

    public bool CanBeListed(itemType_NEW compareType)
    {
        if(compareType == GetItemType())
        {
            return true;
        }
        return false;
    }
}

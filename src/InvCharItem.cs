/*
 * Shows one party character in the inventory, with a portrait, a name, the icons of the equipped
 * weapon and of the device or magic, and two slot components. Init resolves display data by tag
 * from the saved character record and then refreshes both slots. HighLight locks the slots that
 * cannot take a given item type, and InvCharSlot.OnDrop then rejects drops on them.
 */
using UnityEngine;
using UnityEngine.UI;
public class InvCharItem : MonoBehaviour
{
    public Image icon;
    public Text name;
    public Image iconWeapon;
    public Image iconDevMag;

    public InvCharSlot slotWeapon;
    public InvCharSlot slotDevMag;

    /// <summary>
    /// Static definition matched by tag; its isMage flag decides whether the second slot holds
    /// magic or a device.
    /// </summary>
    public Character character;
    /// <summary>
    /// Name colors that InvCharSlot applies to the second slot for magic and for device items.
    /// </summary>
    public Color32 magic_c;
    public Color32 device_c;

    public S_Character s_Character;

    public void Init(S_Character charIn)
    {
        s_Character = charIn;
        Character ch = CharacterContainer.Instance.GetCharacterByTag(charIn.tag);
        icon.sprite = ch.icon;
        name.text = ch.name;
        character = ch;

        S_Weapon w = charIn.GetWeapon();
        if (w != null)
        {
            Weapon w_icon = ItemsContainer.Instance.GetWeapon(w.tag);
            iconWeapon.sprite = w_icon.icon;
        }

        S_Device d = charIn.GetDevice();
        if (d != null)
        {
            Device d_icon = ItemsContainer.Instance.GetDevice(d.tag);
            iconDevMag.sprite = d_icon.icon;
        }

        // Checked after the device, so a record holding both shows the magic icon.
        S_Magic m = charIn.GetMagic();
        if (m != null)
        {
            Magic m_icon = ItemsContainer.Instance.GetMagic(m.tag);
            iconDevMag.sprite = m_icon.icon;
        }

        UpdateSlots();
    }

    public void UpdateSlots()
    {
        slotWeapon.UpdateSlot();
        slotDevMag.UpdateSlot();
    }

    /// <summary>
    /// Example: a Device highlighted over a non-mage locks only the weapon slot, while a Consumable
    /// locks nothing. Passing false unlocks both slots whatever the item.
    /// </summary>
    public void HighLight(ItemBase item, bool hl)
    {
        if (hl)
        {
            if (item.itemType == ItemType.Weapon)
            {
                slotDevMag.Lock();
            }
            if (item.itemType == ItemType.Device)
            {
                if (character.isMage)
                {
                    slotWeapon.Lock();
                    slotDevMag.Lock();
                }
                else
                {
                    slotWeapon.Lock();
                }
            }
            if (item.itemType == ItemType.Magic)
            {
                if (!character.isMage)
                {
                    slotWeapon.Lock();
                    slotDevMag.Lock();
                }
                else
                {
                    slotWeapon.Lock();
                }
            }
        }
        else
        {
            slotWeapon.UnLock();
            slotDevMag.UnLock();
        }
    }
}

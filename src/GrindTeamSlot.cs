/*
 * Shows one team member in a grind-zone team slot: portrait, name, rank, weapon, and either magic
 * for mages or a device for others. A downed character gets the slot hidden instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrindTeamSlot : MonoBehaviour
{
    public Image charIcon;
    public Text charName;
    public Text charRank;
    public Text weaponText;
    public Image weaponIcon;
    public Text magtechText;
    public Image magtechIcon;

    public void SetSlot(Character ini_char)
    {
        // Downed characters are never shown; GrindZone also skips them before calling here.
        if (ini_char.isDown)
        {
            ClearSlot();
            return;
        }
        
        // Needed because ClearSlot deactivates the whole slot object.
        gameObject.SetActive(true);
        if (ini_char.icon != null)
        {
            charIcon.sprite = ini_char.icon;
            charIcon.gameObject.SetActive(true);
        }
        else {
            charIcon.gameObject.SetActive(false);
        }
        if (charName != null)
        {
            charName.text = ini_char.name;
        }
        if (charRank != null)
        {
            charRank.text = ini_char.pData.rank.ToString();
        }
        if (ini_char.Weapon != null && weaponIcon != null)
        {
            weaponText.text = ini_char.Weapon.name;
            weaponIcon.sprite = ini_char.Weapon.icon;
            weaponIcon.gameObject.SetActive(true);
        }
        // isMage decides which of the two the magtech icon shows; a mage's device and a non-mage's
        // magic are ignored.
        if (ini_char.Device != null && !ini_char.isMage && magtechIcon != null)
        {
            magtechIcon.sprite = ini_char.Device.icon;
            magtechText.text = ini_char.Device.name;
            magtechIcon.gameObject.SetActive(true);
        }
        else if (ini_char.Magic != null && ini_char.isMage && magtechIcon != null)
        {
            magtechIcon.sprite = ini_char.Magic.icon;
            magtechText.text = ini_char.Magic.name;
            magtechIcon.gameObject.SetActive(true);
        }
    }

    public void ClearSlot()
    {
        // Hides the slot itself as well as the portrait.
        gameObject.SetActive(false);
        charIcon.gameObject.SetActive(false);
    }
}

/*
 * One entry in the weapon list. MakeAWeapon copies a weapon's icon, name, crafted flag and stars
 * into the entry. ShowInfo makes WeaponEquip display and equip that weapon and writes the weapon's
 * description into the shared item text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeaponSlotEquip : MonoBehaviour
{

    public Weapon weaponIn;
    public Image w_icon;
    public List<Image> starz;
	public Text w_name;
	public bool isCrafted;

	public Sprite starNO;
    public Sprite starYES;

	public void ShowInfo()
	{
        WeaponEquip.Instance.SetCurrentWeapon(weaponIn);
        WeaponEquip.Instance.EquipThisWeapon();
        ItemDescSingleCrator.textToShow.text = LocModule.MakeItemDescription(weaponIn);
	}

	public void MakeAWeapon( Weapon WeaponIn)
	{
		weaponIn = WeaponIn;
		isCrafted = WeaponIn.isCrafted;
        w_icon.sprite = WeaponIn.icon;
		w_name.text = WeaponIn.name;

        // Same star rule as WeaponEquip: a star is lit when its 1-based position is at most the
        // weapon's starz.
        foreach (Image item_star in starz)
        {
            if (starz.IndexOf(item_star) + 1 > WeaponIn.starz)
            {
                item_star.sprite = starNO;
            }
            else
            {
                item_star.sprite = starYES;
            }
        }

    }
}

/*
 * Scene-configured starting profile data: money, starting characters and counted stacks of
 * weapons, devices, magic and consumables. Inventory.InitForNewProfile reads it through the static
 * instance, so Init must run first.
 */
using UnityEngine;

public class StartData : MonoBehaviour
{
	public int startMoney = 1000;

	public Character[] chars;

	public StartWeapon[] weapons;
	public StartDevice[] devices;
	public StartMagic[] magic;
	public StartConsumable[] consumables;

	public static StartData Instance;

	public void Init()
	{
		Instance = this;
	}
}

[System.Serializable]
public class StartWeapon
{
	public Weapon weapon;

	/// <summary>
	/// Number of separate copies of the weapon a new profile receives.
	/// </summary>
	public int count;
}

[System.Serializable]
public class StartDevice
{
	public Device device;

	public int count;
}

[System.Serializable]
public class StartMagic
{
	public Magic magic;

	public int count;
}

[System.Serializable]
public class StartConsumable
{
	public Consumable consumable;

	/// <summary>
	/// Size of the single consumable stack given at start; the inventory clamps it to 99 only if
	/// another stack with the same tag already exists.
	/// </summary>
	public int count;
}

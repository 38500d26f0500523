/*
 * Loads every item definition (weapons, devices, consumables, magic and trash) from Resources and
 * answers lookups by type and tag. Init must run first: it sets the static instance, fills the
 * per-type arrays and appends all types except trash to allItems. GetItem dispatches on ItemType
 * to the typed Get methods, which scan linearly by tag, log a miss and return null. Trash is
 * looked up separately, by asset name rather than tag. GetItems and GetTrash hand out the arrays
 * themselves, so callers that change them change the container.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsContainer : MonoBehaviour
{
	public List<ItemBase> allItems = new List<ItemBase>();

	public Weapon[] weapons;
	public Device[] devices;
	public Consumable[] subjects;
	public Magic[] magic;
	public Trash[] trash;

	public static ItemsContainer Instance;

	/// <summary>
	/// allItems is appended to and never cleared, so running Init more than once adds every item
	/// again.
	/// </summary>
	public void Init()
	{
		Instance = this;
		weapons = Resources.LoadAll<Weapon>("ScriptableObjects/Items/Weapons");
		devices = Resources.LoadAll<Device>("ScriptableObjects/Items/Devices");
		subjects = Resources.LoadAll<Consumable>("ScriptableObjects/Items/Consumables");
		magic = Resources.LoadAll<Magic>("ScriptableObjects/Items/Magic");
		trash = Resources.LoadAll<Trash>("ScriptableObjects/Items/Trash");

		for (int i = 0; i < weapons.Length; i++)
		{
			allItems.Add(weapons[i]);
		}

		for (int i = 0; i < devices.Length; i++)
		{
			allItems.Add(devices[i]);
		}

		for (int i = 0; i < subjects.Length; i++)
		{
			allItems.Add(subjects[i]);
		}

		for (int i = 0; i < magic.Length; i++)
		{
			allItems.Add(magic[i]);
		}
	}

	/// <summary>
	/// Trash and other types not listed here yield null.
	/// </summary>
	public ItemBase[] GetItems(ItemType type)
	{
		if(type == ItemType.Weapon)
		{
			return weapons;
		}

		if(type == ItemType.Device)
		{
			return devices;
		}

		if(type == ItemType.Consumable)
		{
			return subjects;
		}

		if(type == ItemType.Magic)
		{
			return magic;
		}

		return null;
	}

	public Trash[] GetTrash()
	{
		return trash;
	}

	/// <summary>
	/// Resolves a runtime item back to its definition through its tag and type.
	/// </summary>
	public ItemBase GetItem(S_Common sItem)
	{
		return GetItem(sItem.tag, sItem.type);
	}

	public ItemBase GetItem(string tag, ItemType type)
	{
		if(type == ItemType.Weapon)
		{
			return GetWeapon(tag);
		}

		if(type == ItemType.Device)
		{
			return GetDevice(tag);
		}

		if(type == ItemType.Magic)
		{
			return GetMagic(tag);
		}

		if(type == ItemType.Consumable)
		{
			return GetConsumable(tag);
		}

		return null;
	}

	public Weapon GetWeapon(string tag)
	{
		for(int i = 0; i < weapons.Length; i++)
		{
			if(weapons[i].tag == tag)
			{
				return weapons[i];
			}
		}

		Debug.LogError("Weapon not found[" + tag + "]");
		return null;
	}

	public Device GetDevice(string tag)
	{
		for(int i = 0; i < devices.Length; i++)
		{
			if(devices[i].tag == tag)
			{
				return devices[i];
			}
		}

		Debug.LogError("Devices not found[" + tag + "]");
		return null;
	}

	public Consumable GetConsumable(string tag)
	{
		for(int i = 0; i < subjects.Length; i++)
		{
			if(subjects[i].tag == tag)
			{
				return subjects[i];
			}
		}

		Debug.LogError("Consumable not found[" + tag + "]");
		return null;
	}

	public Magic GetMagic(string tag)
	{
		for(int i = 0; i < magic.Length; i++)
		{
			if(magic[i].tag == tag)
			{
				return magic[i];
			}
		}

		Debug.LogError("Magic not found[" + tag + "]");
		return null;
	}

	/// <summary>
	/// Unlike the other lookups, this one matches on the asset name, not on a tag.
	/// </summary>
	public Trash GetTrash(string name)
	{
		for(int i = 0; i < trash.Length; i++)
		{
			if(trash[i].name == name)
			{
				return trash[i];
			}
		}

		Debug.LogError("Trash not found[" + name + "]");
		return null;
	}
}

/*
 * Keeps the player's owned items as runtime entries in four lists, one per type: weapons, devices,
 * magic and consumables. Weapons, devices and magic are separate objects, one per copy, and each
 * is identified by its id. Consumables are stacks keyed by tag, capped at 99 and removed when they
 * reach zero. Equipping goes through EqiupItem and DeEqiupItem, which update the item and then ask
 * ProfileData to sync the affected character. InitForNewProfile reads StartData, so StartData.Init
 * and the ProfileData instance must be ready before it runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;

[System.Serializable]
public class Inventory
{
	public List<S_Weapon> listWeapon = new List<S_Weapon>();
	public List<S_Device> listDevice = new List<S_Device>();
	public List<S_Magic> listMagic = new List<S_Magic>();
	public List<S_Consumable> listConsumable = new List<S_Consumable>();

	/// <summary>
	/// Characters' own gear goes in first and gets equipped to them. Loose starting items are added
	/// afterwards unequipped. The loops add one object per count, while consumables arrive as a
	/// single stack.
	/// </summary>
	public void InitForNewProfile()
	{
		var chars = StartData.Instance.chars;
		for(int ch = 0; ch < chars.Length; ch++)
		{
			this.AddItemChar(chars[ch]);
		}

		var weapons = StartData.Instance.weapons;
		for(int i = 0; i < weapons.Length; i++)
		{
			for(int y = 0; y < weapons[i].count; y++)
			{
				this.AddItem(weapons[i].weapon);
			}
		}

		var devices = StartData.Instance.devices;
		for(int i = 0; i < devices.Length; i++)
		{
			for(int y = 0; y < devices[i].count; y++)
			{
				this.AddItem(devices[i].device);
			}
		}

		var magic = StartData.Instance.magic;
		for(int i = 0; i < magic.Length; i++)
		{
			for(int y = 0; y < magic[i].count; y++)
			{
				this.AddItem(magic[i].magic);
			}
		}

		var consumables = StartData.Instance.consumables;
		for(int i = 0; i < consumables.Length; i++)
		{
			this.AddConsumable(consumables[i].consumable, consumables[i].count);
		}
	}

	/// <summary>
	/// Only weapon, device and magic types are handled; any other type returns without adding
	/// anything, so consumables must go through AddConsumable. When charEq names a character, that
	/// character's current item in the same slot is unequipped first, then the new one is equipped
	/// and the character is synced.
	/// </summary>
	public void AddItem(ItemBase item, string charEq = "")
	{
		if(item.itemType == ItemType.Weapon)
		{
			S_Weapon wpn = new S_Weapon(item, charEq);
			listWeapon.Add(wpn);

			if(!string.IsNullOrEmpty(charEq))
			{
				var ch = ProfileData.Instance.GetCharacter(charEq);
				var wpnOld = ch.GetWeapon();
				if(wpnOld != null)
				{
					DeEqiupItem(wpnOld);
				}
				EqiupItem(wpn, charEq);
			}

			return;
		}

		if(item.itemType == ItemType.Device)
		{
			S_Device dev = new S_Device(item, charEq);
			listDevice.Add(dev);

			if(!string.IsNullOrEmpty(charEq))
			{
				var ch = ProfileData.Instance.GetCharacter(charEq);
				var devOld = ch.GetDevice();
				if(devOld != null)
				{
					DeEqiupItem(devOld);
				}
				EqiupItem(dev, charEq);
			}
			return;
		}

		if(item.itemType == ItemType.Magic)
		{
			// Magic is always created with an empty character tag; ownership comes only from the
			// EqiupItem call below.
			S_Magic mgc = new S_Magic(item, string.Empty);
			listMagic.Add(mgc);

			if(!string.IsNullOrEmpty(charEq))
			{
				var ch = ProfileData.Instance.GetCharacter(charEq);
				var mgcOld = ch.GetMagic();
				if(mgcOld != null)
				{
					DeEqiupItem(mgcOld);
				}
				EqiupItem(mgc, charEq);
			}
			return;
		}
	}

	/// <summary>
	/// Adds and equips each slot the character's data fills, and skips empty slots.
	/// </summary>
	public void AddItemChar(Character character)
	{
		if(character.weapon != null)
		{
			this.AddItem(character.weapon, character.charTag);
		}
		if(character.device != null)
		{
			this.AddItem(character.device, character.charTag);
		}
		if(character.magic != null)
		{
			this.AddItem(character.magic, character.charTag);
		}
	}

	/// <summary>
	/// Stores a fresh copy with an empty character tag rather than the passed object, so the added
	/// item starts unequipped. Consumables are rejected with an error.
	/// </summary>
	public void AddItem(S_Common item)
	{
		if(item.type == ItemType.Weapon)
		{
			listWeapon.Add(new S_Weapon((S_Weapon)item, string.Empty));
			return;
		}

		if(item.type == ItemType.Device)
		{
			listDevice.Add(new S_Device((S_Device)item, string.Empty));
			return;
		}

		if(item.type == ItemType.Magic)
		{
			listMagic.Add(new S_Magic((S_Magic)item, string.Empty));
			return;
		}

		if(item.type == ItemType.Consumable)
		{
			Debug.LogError("UseConsumable for ItemType.Consumable");
			return;
		}
	}

	/// <summary>
	/// Merges into an existing stack with the same tag, otherwise starts a new stack. Example: a
	/// stack of 95 plus 10 becomes 105 and is clamped to 99. A new stack is not clamped, so count
	/// is taken as given.
	/// </summary>
	public void AddConsumable(ItemBase item, int count = 1)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumable.Count; i++)
		{
			consumable = listConsumable[i];
			if(consumable.tag == item.tag)
			{
				consumable.count += count;

				if(consumable.count > 99)
				{
					consumable.count = 99;
				}

				return;
			}
		}

		listConsumable.Add(new S_Consumable(item, count));
	}

	public void AddConsumable(S_Consumable consum, int count = 1)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumable.Count; i++)
		{
			consumable = listConsumable[i];
			if(consumable.tag == consum.tag)
			{
				consumable.count += count;

				if(consumable.count > 99)
				{
					consumable.count = 99;
				}

				return;
			}
		}
			
		listConsumable.Add(new S_Consumable(consum, count));
	}

	/// <summary>
	/// Finds the entry by id in the list for the item's type and removes only that one. A miss logs
	/// an error; consumables are refused here.
	/// </summary>
	public void RemoveItem(S_Common item)
	{
		if(item.type == ItemType.Weapon)
		{
			S_Weapon wpn = null;
			for(int i = 0; i < listWeapon.Count; i++)
			{
				wpn = listWeapon[i];
				if(wpn.id.Equals(item.id))
				{
					listWeapon.RemoveAt(i);
					return;
				}
			}

			Debug.LogError("Remove Item Error, weapon not found[" + item.tag  + "]");
			return;
		}

		if(item.type == ItemType.Device)
		{
			S_Device dev = null;
			for(int i = 0; i < listDevice.Count; i++)
			{
				dev = listDevice[i];
				if(dev.id.Equals(item.id))
				{
					listDevice.RemoveAt(i);
					return;
				}
			}

			Debug.LogError("Remove Item Error, device not found[" + item.tag  + "]");
			return;
		}

		if(item.type == ItemType.Magic)
		{
			S_Magic mgc = null;
			for(int i = 0; i < listMagic.Count; i++)
			{
				mgc = listMagic[i];
				if(mgc.id.Equals(item.id))
				{
					listMagic.RemoveAt(i);
					return;
				}
			}

			Debug.LogError("Remove Item Error, magic not found[" + item.tag  + "]");
			return;
		}

		if(item.type == ItemType.Consumable)
		{
			Debug.LogError("UseConsumable for ItemType.Consumable");
			return;
		}
	}

	/// <summary>
	/// Takes one unit from the first stack with a matching tag and a positive count. When the count
	/// reaches 0 the stack is removed; the method returns right away, so the removal during the
	/// loop is harmless.
	/// </summary>
	public void UseConsumable(S_Consumable consum)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumable.Count; i++)
		{
			consumable = listConsumable[i];
			if(consumable.tag == consum.tag && consumable.count > 0)
			{
				consumable.count--;
				if(consumable.count == 0)
				{
					listConsumable.Remove(consumable);
				}
				return;
			}
		}

		Debug.LogError("UseConsumable Error, consumable not found[" + consum.tag + "]");
	}

	public void UseConsumable(string tag)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumable.Count; i++)
		{
			consumable = listConsumable[i];
			if(consumable.tag == tag && consumable.count > 0)
			{
				consumable.count--;
				if(consumable.count == 0)
				{
					listConsumable.Remove(consumable);
				}
				return;
			}
		}

		Debug.LogError("UseConsumable Error, consumable not found[" + tag + "]");
	}

	/// <summary>
	/// An absent tag yields 0, the same as an empty stack; the error log appears only when debug is
	/// true.
	/// </summary>
	public int GetCountConsumable(string tag, bool debug = false)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumable.Count; i++)
		{
			consumable = listConsumable[i];
			if(consumable.tag == tag)
			{
				return consumable.count;
			}
		}

		if(debug)
		{
			Debug.LogError("GetCountConsumable Error, consumable not found[" + tag + "]");
		}
		return 0;
	}

	public void EqiupItem(S_Common item, string charTag)
	{
		item.Equip(charTag);
		ProfileData.Instance.SyncChar(charTag);
	}

	/// <summary>
	/// The owner's tag is read before DeEquip so the previous owner can still be synced afterwards.
	/// </summary>
	public void DeEqiupItem(S_Common item)
	{
		string charTag = item.charTagEquip;
		item.DeEquip();
		ProfileData.Instance.SyncChar(charTag);
	}

	/// <summary>
	/// Returns null for unequipped items. An equipped item with an empty owner tag also returns
	/// null and logs an error.
	/// </summary>
	public S_Character GetCharByItem(S_Common item)
	{
		if(item.isEquipped)
		{
			if(item.charTagEquip != string.Empty)
			{
				return ProfileData.Instance.currentSave.characters.GetChar(item.charTagEquip);
			}
			else
			{
				Debug.LogError("GetCharByItem Error, item.isEquipped = true && charTag == null[" + item.type + " | " + item.tag + " | " + item.id + "]");
				return null;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches only the list for the given type and returns null when no entry there has the id.
	/// The cast through Convert.ChangeType expects T to match the stored item's type.
	/// </summary>
	public T GetItem<T>(string id, ItemType type) where T : S_Common
	{
		if(type == ItemType.Weapon)
		{
			for(int indexW = 0; indexW < listWeapon.Count; indexW++)
			{
				if(id == listWeapon[indexW].id)
				{
					return (T)System.Convert.ChangeType(listWeapon[indexW], typeof(T));
				}
			}
		}

		if(type == ItemType.Device)
		{
			for(int indexW = 0; indexW < listDevice.Count; indexW++)
			{
				if(id == listDevice[indexW].id)
				{
					return (T)System.Convert.ChangeType(listDevice[indexW], typeof(T));
				}
			}
		}

		if(type == ItemType.Magic)
		{
			for(int indexW = 0; indexW < listMagic.Count; indexW++)
			{
				if(id == listMagic[indexW].id)
				{
					return (T)System.Convert.ChangeType(listMagic[indexW], typeof(T));
				}
			}
		}

		if(type == ItemType.Consumable)
		{
			for(int indexW = 0; indexW < listConsumable.Count; indexW++)
			{
				if(id == listConsumable[indexW].id)
				{
					return (T)System.Convert.ChangeType(listConsumable[indexW], typeof(T));
				}
			}
		}

		return null;
	}

	/// <summary>
	/// ToArray returns copies of the lists, so adding to or removing from the returned array leaves
	/// the inventory unchanged.
	/// </summary>
	public S_Common[] GetItems(ItemType type)
	{
		if(type == ItemType.Weapon)
		{
			return listWeapon.ToArray();
		}

		if(type == ItemType.Device)
		{
			return listDevice.ToArray();
		}

		if(type == ItemType.Magic)
		{
			return listMagic.ToArray();
		}

		if(type == ItemType.Consumable)
		{
			return listConsumable.ToArray();
		}

		Debug.LogError("Get Items Error[" + type + "]");
		return null;
	}
}

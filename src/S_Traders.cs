/*
 * Keeps each trader's saved stock as serializable runtime lists and moves items between a trader
 * and the player's Inventory. Traders holds one S_Trader per Trader tag. InitForNewProfile creates
 * them all, and Init reconciles a loaded list against the current Trader set by adding missing
 * tags or dropping stale ones. S_Trader stores weapons, devices and magic as separate objects and
 * consumables as tagged stacks. Its Buy and Sell methods need playerInventory, which is not
 * serialized and so must be assigned again after loading.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Random = System.Random;

[System.Serializable]
public class Traders
{
	public List<S_Trader> listTraders = new List<S_Trader>();

	public void InitForNewProfile(Trader[] traders)
	{
		for(int i = 0; i < traders.Length; i++)
		{
			AddSTrader(traders[i]);
		}
	}

	/// <summary>
	/// Only the counts are compared. With more Trader definitions than saved entries, the missing
	/// tags are added; with fewer, the saved entries absent from the set are removed. When the
	/// counts are equal, the list is left as is.
	/// </summary>
	public void Init(Trader[] traders)
	{
		if(traders.Length > listTraders.Count)
		{
			AddTraders(traders);
		}
		if(traders.Length < listTraders.Count)
		{
			RemoveTraders(traders);
		}
	}

	private void AddTraders(Trader[] traders)
	{
		for(int i = 0; i < traders.Length; i++)
		{
			// debug is false because a miss is the expected case here and marks a trader that
			// still needs an entry.
			S_Trader strad = GetTrader(traders[i].tag, false);
			if(strad == null)
			{
				AddSTrader(traders[i]);
			}
		}
	}

	/// <summary>
	/// Collects the stale tags first and removes them afterwards, so listTraders is not changed
	/// while it is being walked.
	/// </summary>
	private void RemoveTraders(Trader[] traders)
	{
		List<string> listTagsForRemove = new List<string>();

		for(int i = 0; i < listTraders.Count; i++)
		{
			S_Trader tradSaved = listTraders[i];
			bool forRemove = true;

			for(int i2 = 0; i2 < traders.Length; i2++)
			{
				if(tradSaved.tag == traders[i2].tag)
				{
					forRemove = false;
				}
			}

			if(forRemove)
			{
				listTagsForRemove.Add(tradSaved.tag);
			}
		}

		for(int i = 0; i < listTagsForRemove.Count; i++)
		{
			listTraders.Remove(GetTrader(listTagsForRemove[i]));
			listTagsForRemove[i] = null;
		}

		listTagsForRemove.Clear();
		listTagsForRemove = null;
	}

	/// <summary>
	/// Traders without a tag are skipped with an error, since every later lookup is by tag.
	/// </summary>
	private void AddSTrader(Trader trader)
	{
		if(string.IsNullOrEmpty(trader.tag))
		{
			Debug.LogError("Add S_Trader error, tag is empty["+trader.gameObject.name+"]");
			return;
		}

		S_Trader sTrad = new S_Trader();
		sTrad.InitNewTrader(trader);
		listTraders.Add(sTrad);
	}

	/// <summary>
	/// Returns the first entry with an equal tag. A miss returns null and logs only when debug is
	/// true.
	/// </summary>
	public S_Trader GetTrader(string tag, bool debug = true)
	{
		S_Trader trad = null;
		for(int i = 0; i < listTraders.Count; i++)
		{
			trad = listTraders[i];
			if(tag == trad.tag)
			{
				return trad;
			}
		}

		if(debug)
		{
			Debug.LogError("Get trader error, trader not foun[" + tag + "]");
		}

		return null;
	}
}

[System.Serializable]
public class S_Trader
{
	public string tag;

	public List<S_Weapon> listWeapons = new List<S_Weapon>();
	public List<S_Device> listDevices = new List<S_Device>();
	public List<S_Magic> listMagic = new List<S_Magic>();
	public List<S_Consumable> listConsumables = new List<S_Consumable>();

	/// <summary>
	/// Player inventory that trades move items into and out of; it must be set before any Buy or
	/// Sell call.
	/// </summary>
	[NonSerialized]
	public Inventory playerInventory;

	/// <summary>
	/// Seeds the stock from the trader's four lists. AddItem sorts each entry by the item's own
	/// type, not by which list it came from.
	/// </summary>
	public void InitNewTrader(Trader trader)
	{
		this.tag = trader.tag;
	
		TraderList trList = null;

		for(int i = 0; i < trader.weapons.Length; i++)
		{
			trList = trader.weapons[i];
			this.AddItem(trList.item, trList.count);
		}

		for(int i = 0; i < trader.devices.Length; i++)
		{
			trList = trader.devices[i];
			this.AddItem(trList.item, trList.count);
		}

		for(int i = 0; i < trader.magic.Length; i++)
		{
			trList = trader.magic[i];
			this.AddItem(trList.item, trList.count);
		}

		for(int i = 0; i < trader.consumables.Length; i++)
		{
			trList = trader.consumables[i];
			this.AddItem(trList.item, trList.count);
		}
	}

	/// <summary>
	/// Adds count separate unequipped objects for weapons, devices and magic. Consumables go to one
	/// merged stack. With count 0 or less, nothing is added.
	/// </summary>
	public void AddItem(ItemBase item, int count = 1)
	{
		if(item.itemType == ItemType.Weapon)
		{
			for(int i = 0; i < count; i++)
			{
				listWeapons.Add(new S_Weapon(item, string.Empty));
			}
			return;
		}

		if(item.itemType == ItemType.Device)
		{
			for(int i = 0; i < count; i++)
			{
				listDevices.Add(new S_Device(item, string.Empty));
			}
			return;
		}

		if(item.itemType == ItemType.Magic)
		{
			for(int i = 0; i < count; i++)
			{
				listMagic.Add(new S_Magic(item, string.Empty));
			}
			return;
		}

		if(item.itemType == ItemType.Consumable)
		{
			this.AddConsumable(item, count);
			return;
		}

		Debug.LogError("Add item error, unknow type[" + item.tag + " | " + item.itemType + "]");
	}

	/// <summary>
	/// Stores the passed object itself rather than a copy. Consumables are not accepted here.
	/// </summary>
	public void AddItem(S_Common item)
	{
		if(item.type == ItemType.Weapon)
		{
			listWeapons.Add((S_Weapon)item);
			return;
		}

		if(item.type == ItemType.Device)
		{
			listDevices.Add((S_Device)item);
			return;
		}

		if(item.type == ItemType.Magic)
		{
			listMagic.Add((S_Magic)item);
			return;
		}

		Debug.LogError("Add item error[" + item.tag + " | " + item.type + "]");
	}

	/// <summary>
	/// Merges by tag like the inventory version but with no upper limit on the stack size.
	/// </summary>
	public void AddConsumable(ItemBase item, int count = 1)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumables.Count; i++)
		{
			consumable = listConsumables[i];
			if(consumable.tag == item.tag)
			{
				consumable.count += count;
				return;
			}
		}

		listConsumables.Add(new S_Consumable(item, count));
	}

	public void AddConsumable(S_Consumable consum, int count = 1)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumables.Count; i++)
		{
			consumable = listConsumables[i];
			if(consumable.tag == consum.tag)
			{
				consumable.count += count;
				return;
			}
		}

		listConsumables.Add(new S_Consumable(consum, count));
	}

	/// <summary>
	/// Removes by reference, so only the same object that is in the list is taken out.
	/// </summary>
	public void RemoveItem(S_Common item)
	{
		if(item.type == ItemType.Weapon)
		{
			listWeapons.Remove((S_Weapon)item);
			return;
		}

		if(item.type == ItemType.Device)
		{
			listDevices.Remove((S_Device)item);
			return;
		}

		if(item.type == ItemType.Magic)
		{
			listMagic.Remove((S_Magic)item);
			return;
		}

		Debug.LogError("Remove item error[" + item.tag + " | " + item.type + "]");
	}

	/// <summary>
	/// Takes one unit from the first positive stack with the tag and drops the stack when it
	/// reaches zero.
	/// </summary>
	public void RemoveConsumable(S_Consumable consum)
	{
		S_Consumable consumable = null;
		for(int i = 0; i < listConsumables.Count; i++)
		{
			consumable = listConsumables[i];
			if(consumable.tag == consum.tag && consumable.count > 0)
			{
				consumable.count--;
				if(consumable.count == 0)
				{
					listConsumables.Remove(consumable);
				}
				return;
			}
		}

		Debug.LogError("Remove consumable error, not found[" + consum.tag + "]");
	}

	/// <summary>
	/// Moves the item from the player's inventory, matched by id, into this trader's stock as the
	/// same object, and clears its cart flag.
	/// </summary>
	public void BuyItem(S_Common item)
	{
		item.inCart = false;

		playerInventory.RemoveItem(item);
		AddItem(item);
	}

	/// <summary>
	/// The trader's object is removed, and the player receives a fresh unequipped copy made by
	/// Inventory.AddItem.
	/// </summary>
	public void SellItem(S_Common item)
	{
		item.inCart = false;

		this.RemoveItem(item);
		playerInventory.AddItem(item);
	}

	/// <summary>
	/// Moves one unit at a time: one is taken from the player's stack and one added to the
	/// trader's.
	/// </summary>
	public void BuyConsumable(S_Consumable consum)
	{
		playerInventory.UseConsumable(consum);
		AddConsumable(consum, 1);
	}

	public void SellConsumable(S_Consumable consum)
	{
		RemoveConsumable(consum);
		playerInventory.AddConsumable(consum, 1);
	}
}

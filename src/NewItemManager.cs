/*
 * Holds the shop item lists and an action database grouped by type name, reachable through the
 * static Instance. Awake sets Instance and flattens every group into FullActionList. The random
 * getters pick a shop item or an action. GetAvailableActionsForItem collects the actions for a set
 * of type names. AddItemToInventory writes a template item into a free inventory slot supplied by
 * eMachine.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewItemManager : MonoBehaviour{
	public static NewItemManager Instance;

	public List<Weapon> ShopWeaponData = new List<Weapon> ();
	public List<Device> ShopDeviceData = new List<Device> ();
	public List<Magic> ShopMagicData = new List<Magic> ();

	public List<ActionsByTypes> AllActionsDatabase = new List<ActionsByTypes>();
	public List<HeroDataModel.Action> FullActionList = new List<HeroDataModel.Action>();

	/// <summary>
	/// Returns false when eMachine has no free slot of the item's type, or when the type is none of
	/// the three handled cases. Otherwise the slot takes the template, the given stars and plus
	/// factor, exactly newActions, and the template's buffs.
	/// </summary>
	public static bool AddItemToInventory(ItemBase xItem, int Stars, int PlusFactor, List<HeroDataModel.Action> newActions){
		//find free spot in inventory
		ItemBase realItem = null;
		switch (xItem.itemType) {
		case ItemType.Weapon:
			realItem = eMachine.Instance.FindFreeInvWeapon ();
			break;
		case ItemType.Device:
			realItem = eMachine.Instance.FindFreeInvDevice ();
			break;
		case ItemType.Magic:
			realItem = eMachine.Instance.FindFreeInvMagic ();
			break;
		}
		if (realItem != null) {
			realItem.eClone (xItem);

			realItem.starz = Stars;
			realItem.PlusFactor = PlusFactor;

			realItem.actions.Clear ();

			foreach (var action in newActions) {
				realItem.actions.Add (action);
			}

			realItem.buffList.Clear ();

			foreach (var stat in xItem.buffList) {
				realItem.buffList.Add (stat);
			}

			if (realItem.actions.Count < realItem.starz) {
				int freeSpaces = realItem.starz - realItem.actions.Count;
			}

			return true;
		} else {
			return false;
		}
	}

	//Pick a thing randomly
	public Weapon GetRandomWeapon(){
		//pick a weapon FROM THE LIST
		int rndIndex = Random.Range(0, ShopWeaponData.Count);
		// Random.Range with int arguments excludes the maximum, so the index runs from 0 to
		// Count−1. An empty list gives index 0 and the indexing throws.
		return ShopWeaponData [rndIndex];
	}

	public static int BaseItemCostCoin = 500;
	public static int BaseItemCostToken = 1;

	public Device GetRandomDevice(){
		//pick a device FROM THE LIST
		int rndIndex = Random.Range(0, ShopDeviceData.Count);
		return ShopDeviceData [rndIndex];
	}

	public Magic GetRandomMagic(){
		//pick a magic FROM THE LIST
		int rndIndex = Random.Range(0, ShopMagicData.Count);
		return ShopMagicData [rndIndex];
	}

	/// <summary>
	/// Appends to FullActionList without clearing it, so each call adds every action again.
	/// </summary>
	private void MakeFullList(){
		foreach (var xTypeList in AllActionsDatabase) {
			foreach (var xAction in xTypeList.availableActions) {
				FullActionList.Add (xAction);
			}
		}
	}

	/// <summary>
	/// Each requested type adds all actions of every database entry with that name, so a repeated
	/// type adds its actions twice.
	/// </summary>
	public List<HeroDataModel.Action> GetAvailableActionsForItem(List<string> theTypes){
		//always start empty
		List<HeroDataModel.Action> currentActions = new List<HeroDataModel.Action>();

		//Go trough the types
		foreach (var xtype in theTypes) {
			//I need the particular action
			foreach (var xitemByType in AllActionsDatabase) {
				if (xitemByType.typeName == xtype) {
					//adding to the list by type categories
					foreach (var enemyParticularAction in xitemByType.availableActions) {
						currentActions.Add (enemyParticularAction);
					}
				}
			}
		}

		return currentActions;
	}

	public HeroDataModel.Action FindExistingActionInDatabase(string action_name){
		foreach (var xTypeList in AllActionsDatabase) {
			foreach (var xAction in xTypeList.availableActions) {
				// Matches on the action's tag and returns the first match, searching groups in
				// database order.
				if (xAction.tag == action_name) {
					return xAction;
				}
			}
		}
		//if for some reason it doesnt found it, shit happened
		Debug.LogError ("Something went wrong! Action not found!");
		return null;
	}

	/// <summary>
	/// Returns null for an empty list instead of throwing, unlike the shop getters.
	/// </summary>
	public HeroDataModel.Action PickRandomAction(List<HeroDataModel.Action> AvailableList){
		if (AvailableList.Count > 0) {
			//pick an action FROM THE LIST
			return AvailableList [Random.Range (0, AvailableList.Count)];
		} else {
			return null;
		}
	}

	/// <summary>
	/// Runs before any Start, so other components can use Instance and FullActionList from their
	/// own Start.
	/// </summary>
	void Awake(){
		Instance = this;
		MakeFullList ();
	}
}

/// <summary>
/// Serializable so that the type name and its action list can be filled in through the Inspector.
/// </summary>
[System.Serializable]
public class ActionsByTypes{
	public string typeName;
	public List<HeroDataModel.Action> availableActions;
}

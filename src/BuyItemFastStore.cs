/*
 * One store entry for a weapon. Set clones the given item as a child, names it and fixes its star
 * count. It then rolls one random action per star, shows the star icons and prices the entry. Any
 * action draw that fails adds one to PlusFactor instead, and that number is appended to the name
 * as "(+N)". ButtonShow passes the entry to the store's description panel, and BuyThis charges
 * coins only after the inventory accepts the item, then hides the entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
/// <summary>
/// Продаваемый девайс.
/// </summary>
public class BuyItemFastStore : MonoBehaviour
{
	public string WeaponName;
	public itemType_NEW itemType;
	public List<string> useableActions;
    public int Starz = 1;
	public int TruePrice;
	public UnityEngine.UI.Image Icon;
	public UnityEngine.UI.Text NameText;
	public UnityEngine.UI.Text Price;
	public UnityEngine.UI.Image PriceIcon;
	public ItemBase InnerContainer;
	public List<UnityEngine.UI.Image> StarImages = new List<UnityEngine.UI.Image>();
	public Color discountColor;
	public bool hasDiscount;

	public void ButtonShow()
	{
		SteamFastStore.Instance.DescriptionController.SetItemInfo (this);
        LittleHelperWin.Instance.ClearData();
	}

	public void BuyThis()
	{
		// Coins equal to the price are enough. With 300 coins and a price of 500, the error says
		// 200 more are needed.
		if (SaveLoad.Coins >= TruePrice) {
			if (NewItemManager.AddItemToInventory (this.InnerContainer,this.InnerContainer.starz,this.InnerContainer.PlusFactor,this.InnerContainer.actions)) {
				SaveLoad.Instance.TakeCoins (TruePrice);
				WorldManager.Instance.WorldMessageAny (WeaponName + " - bought for " + TruePrice + " coins.",MessageTypeWin.GOOD);
				this.gameObject.SetActive (false);
			} else {
				WorldManager.Instance.WorldMessageAny ("Max limit reached ",MessageTypeWin.ERROR);
			}
		} else {
			WorldManager.Instance.WorldMessageAny ("Not enough coins! You need " + (TruePrice - SaveLoad.Coins) + " more.",MessageTypeWin.ERROR);
		}
	}

	void CreationCombo()
	{
		FillWithRandomActions ();
		SetStars ();
		MakeDesign ();
	}

	public void Set(ItemBase newItem, string newName, int newStars)
	{
		InnerContainer = Instantiate (newItem, transform);
		InnerContainer.referal_tag = newItem.tag;
		// PlusFactor is reset before the rolls, so "(+N)" counts only this entry's failed draws.
		InnerContainer.PlusFactor = 0;
		if (newName == string.Empty) {
			newName = newItem.name;
		}
		InnerContainer.name = WeaponName = newName;
		NameText.text = InnerContainer.name;
		InnerContainer.starz = Starz = newStars;
		itemType = itemType_NEW.WEAPON;
		Icon.sprite = newItem.icon;
		CreationCombo ();
		if (InnerContainer.PlusFactor > 0) {
			NameText.text = NameText.text + "(+" + InnerContainer.PlusFactor + ")";
		}
	}



	public void FillWithRandomActions()
	{
		InnerContainer.actions.Clear ();
		// Exactly Starz draws are made: a three-star item with two failed draws ends with one
		// action and PlusFactor 2.
		for (int i = 0; i < Starz; i++) {
			HeroDataModel.Action goingMod = CreateRandomAction (InnerContainer.ItemActionTypes, InnerContainer.actions);
			if (goingMod != null) {
				InnerContainer.actions.Add (goingMod);
			} else {
				InnerContainer.PlusFactor++;
			}
		}
	}

	/// <summary>
	/// Pools every action from the database groups whose type name is in SuitableTypes and picks
	/// one at random. Returns null when no group offers an action, when `where` already holds an
	/// action of that name, or when it holds a null entry.
	/// </summary>
	public HeroDataModel.Action CreateRandomAction(List<string> SuitableTypes, List<HeroDataModel.Action> where)
	{
		List<HeroDataModel.Action> ToReturn = new List<HeroDataModel.Action> ();
		{
			foreach (string sTypes in SuitableTypes)
			{
				foreach (ActionsByTypes actions in NewItemManager.Instance.AllActionsDatabase)
				{
					if (actions.typeName == sTypes)
					{
						foreach (HeroDataModel.Action a in actions.availableActions)
						{
							ToReturn.Add (a);
						}
					}
				}
			}
		}
		HeroDataModel.Action actionToReturn = null;
		if (ToReturn.Count == 0) {
			return null;
		}
		// One index is drawn and checked with no retry; FillWithRandomActions turns a null result
		// into PlusFactor.
		int randomId = UnityEngine.Random.Range (0, ToReturn.Count);
		bool hasSame = true;
		foreach (HeroDataModel.Action ac in where)
		{
			if (ac != null)
			{
				if (ac.Name == ToReturn [randomId].Name) {
					hasSame = false;
				}
			}
			else
			{
				hasSame = false;
			}
		}
		if (hasSame) {
			actionToReturn = ToReturn [randomId];
		}
		return actionToReturn;
	}
		
	public void SetStars()
	{
		for (int i = 0; i < StarImages.Count; i++) {
			StarImages [i].gameObject.SetActive (false);
		}
		// Starz must not exceed StarImages.Count, or the indexing throws.
		for (int i = 0; i < Starz; i++) {
			StarImages [i].gameObject.SetActive (true);
		}
	}

	void MakeDesign()
	{
		TruePrice = CountPriceCoins ();
		Price.text = TruePrice.ToString ();
		if (hasDiscount)
		{
			Price.color = discountColor;
			Price.text = Price.text;
		}
	}

	int CountPriceCoins()
	{
		int price = NewItemManager.BaseItemCostCoin;
		// The price is base times (5 × stars − 3), plus up to ±10% of base. With a base of 100 and
		// two stars, that is 700 plus a value between −10 and 10, cast to int.
		price = (int)(price *(5*Starz-3) + UnityEngine.Random.Range (-0.1f*price,0.1f*price));
		if (DiscountPrice ()) {
			// A discount cuts the price to 70%, so 700 becomes 490, and also marks the entry for
			// the discount colour.
			price = (int)(0.7f*price);
			hasDiscount = true;
		}
		return price;
	}

	bool DiscountPrice()
	{
		// Integer Range(0,100) gives 0 to 99, so the values 0 to 14 pass: a 15% chance.
		int x = UnityEngine.Random.Range (0, 100);
		if (x < 15) {
			return true;
		}
		return false;
	}



}

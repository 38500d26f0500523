/*
 * Grants in-app purchase rewards by comparing how many units of each product code the current
 * store reports with how many the save already records as used. AddPurchaseData reads the used
 * count from SaveLoad's purchase history and the owned count from GetPurchaseDataFromStore. It
 * then calls MakeAPurchase for the difference and writes that difference back to the history only
 * when the grant succeeds. MakeAutoPurchases runs this for every code in autoPurchases. LoadShop
 * and CloseShop keep at most one shop instance under the world canvas through CreatedRealShop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Snapshot of one product code: amount is what the store reports as owned, used is what has
/// already been granted. AddPurchaseData builds a fresh one per call and does not keep it.
/// </summary>
[Serializable]
public class PurchaseData
{
    public string codeName;

    public int amount;

    public int used;
}

public class PayManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one everyone else reaches.
    /// </summary>
    public static PayManager Instance;

    public StoreTypes currentStore;

    public List<string> autoPurchases = new List<string>();

    public List<string> otherPurchases = new List<string>();

    public GameObject TheRealShopPrefab;

    /// <summary>
    /// Remembered so that LoadShop can destroy the previous shop before creating a new one.
    /// </summary>
    private GameObject CreatedRealShop;

    private void Awake()
    {
        Instance = this;
    }

    public void LoadShop()
    {
        // Destroying first keeps a single shop open when LoadShop is called repeatedly.
        if (CreatedRealShop != null)
        {
            UnityEngine.Object.Destroy(CreatedRealShop);
        }
        CreatedRealShop = UnityEngine.Object.Instantiate(TheRealShopPrefab, WorldManager.Instance.AllPanesCanvas);
    }

    public void CloseShop()
    {
        if (CreatedRealShop != null)
        {
            UnityEngine.Object.Destroy(CreatedRealShop);
        }
    }

    public void MakeAutoPurchases()
    {
        List<string>.Enumerator enumerator = autoPurchases.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string current = enumerator.Current;
            AddPurchaseData(current);
        }
    }

    public int CheckAmountUsed(string itemData)
    {
        return WorldManager.Instance.GetSnum(SaveLoad.Instance.purchaseHistory, itemData);
    }

    public bool AddPurchaseData(string itemData)
    {
        PurchaseData purchaseData = new PurchaseData();
        purchaseData.codeName = itemData;
        purchaseData.used = CheckAmountUsed(itemData);
        purchaseData.amount = GetPurchaseDataFromStore(itemData);
        // Example: the store reports 3 and the history holds 1, so 2 units are granted and 2 are
        // added to the history, and a second call then grants nothing. When used is already at or
        // above amount, the method returns false without logging.
        if (purchaseData.used < purchaseData.amount)
        {
            int snumID_Amount = purchaseData.amount - purchaseData.used;
            if (MakeAPurchase(itemData, snumID_Amount))
            {
                // The history advances only after a successful grant, so a code that failed can be
                // granted on a later call.
                WorldManager.Instance.ChangeSnum(SaveLoad.Instance.purchaseHistory, itemData, snumID_Amount, false);
                return true;
            }
            UnityEngine.Debug.Log("Purchase failed, all purchases used or item doesn't exist.");
            return false;
        }
        return false;
    }

    public bool MakeAPurchase(string newItem, int theAmount)
    {
        bool result = false;
        // The loop runs theAmount times: token1 adds 150 tokens per pass and token2 adds 500, so
        // an amount of 2 for token2 adds 1000. Any other code grants nothing here.
        for (int i = 0; i < theAmount; i++)
        {
            if (newItem != null)
            {
                if (newItem == "token1")
                {
                    SaveLoad.Instance.AddTokens(150);
                    result = true;
                    continue;
                }
                if (newItem == "token2")
                {
                    SaveLoad.Instance.AddTokens(500);
                    result = true;
                    continue;
                }
            }
        }
        // Codes listed in otherPurchases count as a success even though this loop gives no reward
        // for them, so their history still advances.
        return result || otherPurchases.Contains(newItem);
    }

    public int GetPurchaseDataFromStore(string itemCode)
    {
        // EMULATOR reads the owned count from the emulator store's virtual goods. GPLAY always
        // reports 1, so a code is granted once and then only while its recorded use stays below 1.
        // Any other store reports 0, so nothing is granted.
        switch (currentStore)
        {
            case StoreTypes.EMULATOR:
                return WorldManager.Instance.GetSnum(EmulatorStore.Instance.virtualGoods, itemCode);
            case StoreTypes.GPLAY:
                return 1;
            default:
                UnityEngine.Debug.Log("There is no such store!");
                return 0;
        }
    }
}

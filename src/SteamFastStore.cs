/*
 * Runs a small randomized shop. NewDayNewTrades destroys the previous slots and fills StoreRoot
 * with fresh ones: a random number of weapons, devices and magic items, each with a star rating
 * from RandomStarsDrop. SearchButton spends one energy to show the search panel, and LoadThis
 * hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SteamFastStore : MonoBehaviour
{
    public BuyItemFastStore StoreSlotPrefab;
    public static SteamFastStore Instance;
    public Transform StoreRoot;

    public ItemDescription DescriptionController;

    public Animator SearchPanel;

    /// <summary>
    /// Each Min/Max pair is inclusive on both ends, since one is added to the Max passed to
    /// Random.Range. The defaults give 3 to 5 weapons, 2 to 4 devices and 1 to 2 magic items, so 6
    /// to 11 slots in all.
    /// </summary>
    public int MinWeapons = 3;
    public int MaxWeapons = 5;
    public int MinDevices = 2;
    public int MaxDevices = 4;
    public int MinMagic = 1;
    public int MaxMagic = 2;

    List<BuyItemFastStore> CreatedSlots = new List<BuyItemFastStore>();

    private void Start()
    {
        Instance = this;
    }

    public void LoadThis()
    {
        SearchPanel.SetBool("Show", false);
    }

    public void SearchButton()
    {
        // Rejects the search without spending anything when energy is below 1.
        if (SaveLoad.Energy < 1)
        {
            WorldManager.Instance.WorldMessageAny("Not enough energy!", MessageTypeWin.ERROR);
            return; //Check the energy stats, and return if less!
        }

        SaveLoad.Energy -= 1;

        //Just enable the panel
        SearchPanel.gameObject.SetActive(true);
        SearchPanel.Play("Loading");
        SearchPanel.SetBool("Show", true);
    }

    int RandomStarsDrop()
    {
        // Integer Random.Range excludes its upper bound, so chance runs from 0 to 99 and the
        // thresholds are cumulative: 60 is past 50 but under 70, so it gives 2 stars.
        int chance = Random.Range(0, 100);

        //50% of chance to be 1 star
        if (chance < 50) { return 1; } //50%
        if (chance < 70) { return 2; } //20%
        if (chance < 85) { return 3; } //15%
        if (chance < 95) { return 4; } //10%
        return 5; //5%
    }

    public void NewDayNewTrades()
    {
        Debug.Log("New day, new trades..." + Time.time);
        SearchPanel.SetBool("Show", true);
        //Clear old shit first
        foreach (BuyItemFastStore item in CreatedSlots)
        {
            // Skips slots whose objects have already been destroyed elsewhere.
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }

        CreatedSlots.Clear();

        //Then make a weapons...
        int randomGrande = Random.Range(MinWeapons, MaxWeapons + 1);
        for (int i = 0; i < randomGrande; i++)
        {
            BuyItemFastStore ith = Instantiate(StoreSlotPrefab, StoreRoot);
            ith.Set(NewItemManager.Instance.GetRandomWeapon(), string.Empty, RandomStarsDrop());
            CreatedSlots.Add(ith);
        }

        //...devices...
        randomGrande = Random.Range(MinDevices, MaxDevices + 1);
        for (int i = 0; i < randomGrande; i++)
        {
            BuyItemFastStore ith = Instantiate(StoreSlotPrefab, StoreRoot);
            ith.Set(NewItemManager.Instance.GetRandomDevice(), string.Empty, RandomStarsDrop());
            CreatedSlots.Add(ith);
        }

        //...and magic!
        randomGrande = Random.Range(MinMagic, MaxMagic + 1);
        for (int i = 0; i < randomGrande; i++)
        {
            BuyItemFastStore ith = Instantiate(StoreSlotPrefab, StoreRoot);
            ith.Set(NewItemManager.Instance.GetRandomMagic(), string.Empty, RandomStarsDrop());
            CreatedSlots.Add(ith);
        }

        //Launch little helper
        LittleHelperWin.Instance.ClearData();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recipe on a weapon-blueprint prefab of the crafting screen: what the crafted weapon is made
/// from and what it costs.
/// </summary>
public class CraftInfo : MonoBehaviour
{
    public string CraftPrefabName;
    public string stanceName;
    public int standeID;
    public HeroDataModel.Action baseAction;
    public sNum blueprint;
    public GameObject coreModel;
    public theStat dmgType;
    public Sprite icon;
    public Weapon weaponSource;

    /// <summary>
    /// Amount of each resource needed per star, by resource id (the index into
    /// CraftWeapons.AllResCount).
    /// </summary>
    public List<int> resCount = new List<int>();

    /// <summary>
    /// Replaces CraftWeapons.AllResCount with this weapon's base costs for stars; skill slots add
    /// theirs afterwards.
    /// </summary>
    public void CountResInfo(int stars)
    {
        CraftWeapons craft = CraftWeapons.Instance;
        craft.ClearResData();

        for (int i = 0; i < resCount.Count; i++)
        {
            craft.AddRes(i, resCount[i] * stars);
        }
    }

    /// <summary>
    /// Loads this blueprint into the crafting screen: its source weapon and its costs for stars.
    /// </summary>
    public void ReadInfoToCraft(int stars)
    {
        CraftWeapons.Instance.rawWeaponSource = weaponSource;
        CountResInfo(stars);
    }
}

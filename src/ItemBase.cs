/*
 * Defines the item asset fields shared by Weapon, Device, Magic and Consumable: icon, text, buffs,
 * actions, weapon stats and attachment data. eClone turns an existing item into a copy of another
 * item asset, field by field.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemBase : ScriptableObject {

    public Sprite icon;
    public string name;
    public string tag;
    public string referal_tag;
    public string pathToPrefab;

    public string description;
    public List<sNum> buffList = new List<sNum>();
    public ItemType itemType;
    [HideInInspector]
    public int cost;

    public List<HeroDataModel.Action> actions;
    public int PlusFactor;


    public GameObject prefab;

    //Weapon
    public int starz;
    public theStat the_stat;
    public theElement the_element;
    public CharacterParams main_param;

    //WeaponPrefab
    public AttachWeapon attachPosition;
    public float Damage;
    public float WeaponLength;
    public string Stance_name;
    public int Stance_id;

    public List<string> ItemActionTypes = new List<string>() {};
    
    [Header("[ALEX'S STUFF]")]
    public bool isCrafted;

    #region Init
    /// <summary>
    /// Copies display, weapon and stance values from Original, while tag, pathToPrefab, buffList
    /// and cost keep their current values. A null Original only logs a message.
    /// </summary>
    public void eClone(ItemBase Original)
    {
        if (Original == null)
        {
            Debug.Log("Can't be loaded.");
            return;
        }
        name = Original.name;
        description = Original.description;
        actions.Clear();
        itemType = Original.itemType;
        icon = Original.icon;
        attachPosition = Original.attachPosition;
        prefab = Original.prefab;
        Damage = Original.Damage;
        WeaponLength = Original.WeaponLength;
        Stance_name = Original.Stance_name;
        Stance_id = Original.Stance_id;
        starz = Original.starz;
        isCrafted = Original.isCrafted;
        // The source's own tag becomes this item's referal_tag, so the copy keeps a link to its
        // source item.
        referal_tag = Original.tag;
        the_stat = Original.the_stat;
        the_element = Original.the_element;
        main_param = Original.main_param;
        PlusFactor = Original.PlusFactor;
        // Assigns the same list instance, so later edits to either item's ItemActionTypes show in
        // both.
        ItemActionTypes = Original.ItemActionTypes;
        foreach (HeroDataModel.Action act in Original.actions)
        {
            actions.Add(act);
        }
    }
    #endregion
}

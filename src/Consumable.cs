/*
 * Item asset that adds one HeroDataModel.Action to the ItemBase fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class Consumable : ItemBase {
    public HeroDataModel.Action Action;
}

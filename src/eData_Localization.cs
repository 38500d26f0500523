/*
 * Localization asset holding an InventoryLoc whose array lists name and description pairs for
 * inventory items.
 */
using UnityEngine;

[System.Serializable]
public class InventoryLoc{
	public InventoryItemLoc[] invItemsLoc;
}

[System.Serializable]
public class InventoryItemLoc{
	public string name;
	public string description;
}

public class Localization : ScriptableObject {

	public InventoryLoc inventory = new InventoryLoc();
}

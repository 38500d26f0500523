/*
 * Asset with a name and an itemType preset to ItemType.Trash; not derived from ItemBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trash : ScriptableObject {
	public string name;
	public ItemType itemType = ItemType.Trash;
}

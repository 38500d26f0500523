/*
 * Data asset adding a KeyItemType category to the inherited name, description and note.
 */
using UnityEngine;
using UnityEngine.UI;


public class KeyItem : GameDataBase {
	public KeyItemType type;
}

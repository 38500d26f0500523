/*
 * Data asset adding a LoreType category to the inherited name, description and note.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lore : GameDataBase {
	public LoreType type;
}

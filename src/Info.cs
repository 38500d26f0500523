/*
 * Data asset adding an InfoType category to the inherited name, description and note.
 */
using UnityEngine;

public class Info : GameDataBase {
	public InfoType infoType;
}

/*
 * Base asset with name, description and note strings; name hides Object.name.
 */
using UnityEngine;

public class GameDataBase : ScriptableObject {
	public string name;
	public string description;
	public string note;
}

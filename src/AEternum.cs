/*
 * Stores an AeternumType category alongside the inherited name, description and note.
 */
using UnityEngine;
using UnityEngine.UI;

public class AEternum : GameDataBase {
	public AeternumType type;
	                     
}

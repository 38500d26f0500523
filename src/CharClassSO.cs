/*
 * ScriptableObject asset pairing a CharClass value with a class name string.
 */
using UnityEngine;

public class CharClassSO : ScriptableObject {
	public CharClass charClass;
	public string className;
}

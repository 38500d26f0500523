/*
 * Loads the game's quest, info, key item, lore, AEternum and character class assets from Resources
 * and serves name lookups over them. Init must run before any lookup: it sets the static instance
 * and fills the arrays. Each Get method scans its array linearly and compares the asset name
 * exactly. A miss logs an error and returns null. GetCharClassName matches on the charClass field
 * instead and falls back to the string "NoClass". When names repeat, the first loaded match wins.
 */
using UnityEngine;

using Fungus;

public class GameDataContainer : MonoBehaviour
{
	public Quest[] quests;
	public Info[] info;
	public KeyItem[] keyItems;
	public Lore[] lores;
	public AEternum[] aeternum;

	public CharClassSO[] charsClasses;

	public static GameDataContainer Instance;

	public void Init()
	{
		Instance = this;

		// Each call replaces the arrays with whatever sits under these Resources paths. If a
		// folder is empty, its array is empty and every lookup for that kind misses.
		quests = Resources.LoadAll<Quest>("ScriptableObjects/GameData/Quests");
		info = Resources.LoadAll<Info>("ScriptableObjects/GameData/Info");
		keyItems = Resources.LoadAll<KeyItem>("ScriptableObjects/GameData/KeyItems");
		lores = Resources.LoadAll<Lore>("ScriptableObjects/GameData/Lores");
		aeternum = Resources.LoadAll<AEternum>("ScriptableObjects/GameData/AEternum");
		charsClasses = Resources.LoadAll<CharClassSO>("ScriptableObjects/CharsClasses");
	}

	/// <summary>
	/// Matches on the Unity object name, which for loaded assets is the asset file name, so
	/// renaming a file changes its lookup key.
	/// </summary>
	public Quest GetQuest(string name)
	{
		for(int i = 0; i < quests.Length; i++)
		{
			if(name == quests[i].name)
			{
				return quests[i];
			}
		}

		Debug.LogError("Quest not found[" + name + "]");
		return null;
	}

	public Info GetInfo(string name)
	{
		for(int i = 0; i < info.Length; i++)
		{
			if(name == info[i].name)
			{
				return info[i];
			}
		}

		Debug.LogError("Info not found[" + name + "]");
		return null;
	}

	public KeyItem GetKeyItem(string name)
	{
		for(int i = 0; i < keyItems.Length; i++)
		{
			if(name == keyItems[i].name)
			{
				return keyItems[i];
			}
		}

		Debug.LogError("KeyItem not found[" + name + "]");
		return null;
	}

	public Lore GetLore(string name)
	{
		for(int i = 0; i < lores.Length; i++)
		{
			if(name == lores[i].name)
			{
				return lores[i];
			}
		}

		Debug.LogError("Lore not found[" + name + "]");
		return null;
	}

	public AEternum GetAEternum(string name)
	{
		for(int i = 0; i < aeternum.Length; i++)
		{
			if(name == aeternum[i].name)
			{
				return aeternum[i];
			}
		}

		Debug.LogError("AEternum not found[" + name + "]");
		return null;
	}

	/// <summary>
	/// Returns a display name rather than null on a miss, so callers always get a usable string.
	/// </summary>
	public string GetCharClassName(CharClass charClass)
	{
		for(int i = 0; i < charsClasses.Length; i++)
		{
			if(charClass == charsClasses[i].charClass)
			{
				return charsClasses[i].className;
			}
		}

		Debug.LogError("CharClassSO not found["+charClass+"]");
		return "NoClass";
	}
}

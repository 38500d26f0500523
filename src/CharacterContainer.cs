using UnityEngine;

/// <summary>
/// Character catalogue of the Map mode, loaded from Resources. Instance is set only by Init.
/// </summary>
public class CharacterContainer : MonoBehaviour
{
    public Character[] container;

    public static CharacterContainer Instance;

    public void Init()
    {
        Instance = this;
        container = Resources.LoadAll<Character>("ScriptableObjects/Characters");
    }

    /// <summary>
    /// Clears the equipment each catalogue character holds at run time. ProfileData.SyncChar sets it
    /// again from the save.
    /// </summary>
    public void InitDynamicData()
    {
        for (int i = 0; i < container.Length; i++)
        {
            container[i].weaponGame = null;
            container[i].deviceGame = null;
            container[i].magicGame = null;
        }
    }

    /// <summary>
    /// Matches charTag; logs and returns null when no character has it.
    /// </summary>
    public Character GetCharacterByTag(string tag)
    {
        for (int i = 0; i < container.Length; i++)
        {
            if (container[i].charTag == tag)
            {
                return container[i];
            }
        }

        Debug.LogError("Character not found[" + tag + "]");
        return null;
    }
}

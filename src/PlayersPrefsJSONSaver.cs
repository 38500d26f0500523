/*
 * Static wrappers that store and read a JSON string in PlayerPrefs by key; reading an absent key
 * returns string.Empty.
 */
using UnityEngine;

public class PlayersPrefsJSONSaver
{
    public static void SaveJsonToPlayerPrefs(string key, string json)
    {
        PlayerPrefs.SetString(key, json);
    }

    public static string GetJsonFromPlayerPrefs(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }
}

/*
 * Base for objects that persist their own serializable fields to PlayerPrefs as JSON under a key.
 * Save(key) serializes this instance with JsonUtility, and Load(key) overwrites the existing
 * instance's fields in place. The public Load and Save are empty hooks for subclasses.
 */
using UnityEngine;

public class JsonSerialization
{
    public virtual void Load() { }

    public virtual void Save() { }

    protected void Save(string key)
    {
        PlayersPrefsJSONSaver.SaveJsonToPlayerPrefs(key, SaveToJson());
    }

    protected void Load(string key)
    {
        string json = PlayersPrefsJSONSaver.GetJsonFromPlayerPrefs(key);
        LoadFromJson(json);
    }

    private string SaveToJson()
    {
        string json = JsonUtility.ToJson(this);
        return json;
    }

    private void LoadFromJson(string json)
    {
        JsonUtility.FromJsonOverwrite(json, this);
    }
}

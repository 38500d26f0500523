/*
 * Asset holding a tag, an overall description and note, and InfoData entries, each with tag,
 * description, note and an isOpen flag.
 */
using UnityEngine;

public class CharacterInfoData : ScriptableObject
{
    public string playerTag;
    public string allDescription;
    public string allNote;
    public InfoData[] infoData;
    [System.Serializable]
    public class InfoData
    {
        public string infoTag = "Tag";
        public string description;
        public string note;
        public bool isOpen = false;
    }
}

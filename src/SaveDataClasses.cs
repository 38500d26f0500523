/*
 * Serializable save model that ProfileData writes with BinaryFormatter. A SaveItem is one complete
 * game state: money, energy, corruption, quest states, characters, per-character info flags, a
 * snapshot of the global variables, the player transform and group, the inventory and the traders.
 * Several types read live data through ProfileData.Instance, CharInfoManager.Instance,
 * StartData.Instance and GameDataContainer.Instance, so they work only after those singletons are
 * set. CharsInfoSer reconciles its stored flags with the loaded CharacterInfoData assets, adding
 * and dropping entries by tag, then pushes the flags onto the assets.
 */
using System.Collections.Generic;

/// <summary>
/// Plain float triple used for the player's position and rotation in a save; Set and Get copy to
/// and from UnityEngine.Vector3.
/// </summary>
[System.Serializable]
public struct Vector3Ser
{
    public float x;
    public float y;
    public float z;

    public void Set(UnityEngine.Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    public UnityEngine.Vector3 Get()
    {
        return new UnityEngine.Vector3(x, y, z);
    }
}

///-------------------------------///
[System.Serializable]
public class SaveData
{
    /// <summary>
    /// Null in a new SaveData; CreateProfile fills it.
    /// </summary>
    public SaveItem autoSave;
    /// <summary>
    /// Five slots that start as null references; CreateProfile fills each with an empty SaveItem.
    /// </summary>
    public SaveItem[] saveItems = new SaveItem[5];
}

/// <summary>
/// Save data - game profile
/// </summary>
[System.Serializable]
public class SaveItem
{
    //--Save time info
    public string regionName;
    public string date;
    public string gameType;
    //--
    public int money;
    public int energy;
    public float corruption;
    public MapObjects mapObjects = new MapObjects();
    public QuestData questData = new QuestData();
    public Characters characters = new Characters();
    public CharsInfoSer charsInfoSer = new CharsInfoSer();
    public S_GlobalVars globalVars = new S_GlobalVars();
    public PlayerData playerData = new PlayerData();
    public Inventory inventory = new Inventory();
    public Traders traders = new Traders();

    /// <summary>
    /// Placeholder strings shown until UpdateSaveData stamps the real region and date.
    /// </summary>
    public SaveItem()
    {
        regionName = " - - -";
        date = " - - -";
        corruption = 0;
        gameType = "- - -";
    }
    /////-------- ------- //
}
//-------------------------------------//
[System.Serializable]
public class Group
{
    /// <summary>
    /// Fixed at three entries, which ChangeGroup and PlayerData.CheckInGroup index directly; "- -
    /// -" marks an empty slot.
    /// </summary>
    public string[] charsGroup = new string[] { "- - -", "- - -", "- - -" };
}
//-------------------------------------//
[System.Serializable]
public class Characters
{
    public List<S_Character> listChars = new List<S_Character>();

    /// <summary>
    /// Appends one entry per StartData character without clearing first, so a second call would add
    /// duplicates.
    /// </summary>
    public void InitForNewProfile()
    {
        Character[] chars = StartData.Instance.chars;
        for (int i = 0; i < chars.Length; i++)
        {
            listChars.Add(new S_Character(chars[i]));
        }
    }

    /// <summary>
    /// tag.Equals is called on the argument, so a null tag throws; otherwise the first match is
    /// returned, or null after a logged error.
    /// </summary>
    public S_Character GetChar(string tag)
    {
        for (int i = 0; i < listChars.Count; i++)
        {
            if (tag.Equals(listChars[i].tag))
            {
                return listChars[i];
            }
        }

        UnityEngine.Debug.LogError("Get Char Error, Char not found[" + tag + "]");
        return null;
    }
}
[System.Serializable]
public class S_Character
{
    public string tag;
    public bool inGroup;
    public int groupIndex;
    public int level = 1;

    public S_Character(Character charIn)
    {
        tag = charIn.charTag;
        inGroup = false;
    }
    /// <summary>
    /// A weapon counts only if isEquipped is true and charTagEquip matches; GetDevice and GetMagic
    /// match charTagEquip alone. All three read the current save's inventory.
    /// </summary>
    public S_Weapon GetWeapon()
    {
        List<S_Weapon> li = ProfileData.Instance.currentSave.inventory.listWeapon;
        for (int i = 0; i < li.Count; i++)
        {
            S_Weapon sw = li[i];
            if (sw.isEquipped)
            {
                if (sw.charTagEquip == tag)
                {
                    return sw;
                }
            }
        }

        return null;
    }

    public S_Device GetDevice()
    {
        List<S_Device> li = ProfileData.Instance.currentSave.inventory.listDevice;
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].charTagEquip == tag)
            {
                return li[i];
            }
        }

        return null;
    }

    public S_Magic GetMagic()
    {
        List<S_Magic> li = ProfileData.Instance.currentSave.inventory.listMagic;
        for (int i = 0; i < li.Count; i++)
        {
            if (li[i].charTagEquip == tag)
            {
                return li[i];
            }
        }

        return null;
    }

}
//-------------------------------------//
[System.Serializable]
public class MapObjects
{
    public List<MapObject> listMapObj = new List<MapObject>();
}
[System.Serializable]
public class MapObject
{
    
}
//----------------------------------//
[System.Serializable]
public class QuestData
{
    public List<QuestSer> listQuests = new List<QuestSer>();

    /// <summary>
    /// Adds an entry at the quest's default state only for quests missing from the save; existing
    /// states are kept, and entries for quests no longer defined stay in the list.
    /// </summary>
    public void SyncQuests()
    {
        Quest[] quests = GameDataContainer.Instance.quests;

        for (int i = 0; i < quests.Length; i++)
        {
            if (FindQuest(quests[i].tag) == null)
            {
                AddNewQuest(quests[i].tag, quests[i].defaultState);
            }
        }
    }

    public QuestSer FindQuest(string tag)
    {
        for (int i = 0; i < listQuests.Count; i++)
        {
            if (listQuests[i].tag == tag)
            {
                return listQuests[i];
            }
        }

        return null;
    }

    /// <summary>
    /// An unknown tag logs an error and reads as Hide.
    /// </summary>
    public QuestState GetQuestState(string tag)
    {
        for (int i = 0; i < listQuests.Count; i++)
        {
            if (tag == listQuests[i].tag)
            {
                return listQuests[i].questState;
            }
        }

        UnityEngine.Debug.LogError("Get state quest error, quest[" + tag + "] not found, return state Hide");
        return QuestState.Hide;
    }

    /// <summary>
    /// Updates the first entry with this tag, or adds a new one when none exists.
    /// </summary>
    public void SetQuestState(string tag, QuestState state)
    {
        for (int i = 0; i < listQuests.Count; i++)
        {
            if (tag == listQuests[i].tag)
            {
                listQuests[i].questState = state;
                return;
            }
        }

        AddNewQuest(tag, state);
    }
    //private methods
    private void AddNewQuest(string tag, QuestState state)
    {
        QuestSer q = new QuestSer();
        q.tag = tag;
        q.questState = state;
        listQuests.Add(q);
    }
}
[System.Serializable]
public class QuestSer
{
    public string tag;
    public QuestState questState;
}
//----------------------------------//
[System.Serializable]
public class CharsInfoSer
{
    /// <summary>
    /// One entry per character info asset, each holding that character's saved open flags by info
    /// tag.
    /// </summary>
    public List<CharInfoSer> listCharInfo = new List<CharInfoSer>();


    /// <summary>
    /// Builds entries from every loaded asset, taking each asset entry's current isOpen as the
    /// stored value.
    /// </summary>
    private void Add()
    {
        CharacterInfoData[] charInfoData = CharInfoManager.Instance.charInfoData;

        for (int i = 0; i < charInfoData.Length; i++)
        {
            CharInfoSer charInfoSer = new CharInfoSer();
            charInfoSer.charTag = charInfoData[i].playerTag;
            charInfoSer.Add(charInfoData[i]);
            listCharInfo.Add(charInfoSer);
        }
    }

    /// <summary>
    /// Unknown tags make the lookups log and return null, which is then dereferenced.
    /// </summary>
    public void UpdateCharInfo(string charTag, string tag, bool open)
    {
        CharInfoSer charInfoSer = GetCharInfoSer(charTag);

        CharInfoElementSer charInfoElementSer = GetCharInfoElement(charInfoSer, tag);
        charInfoElementSer.isOpen = open;
    }

    private CharInfoSer GetCharInfoSer(string charTag)
    {
        for (int i = 0; i < listCharInfo.Count; i++)
        {
            CharInfoSer ch = listCharInfo[i];
            if (ch.charTag == charTag)
            {
                return ch;
            }
        }

        UnityEngine.Debug.LogError("CharInfoSer not found[" + charTag + "]");
        return null;
    }

    private CharInfoElementSer GetCharInfoElement(CharInfoSer charInfoSer, string infoTag)
    {
        List<CharInfoElementSer> listInfo = charInfoSer.listInfo;

        for (int i = 0; i < listInfo.Count; i++)
        {
            CharInfoElementSer ch = listInfo[i];
            if (ch.infoTag == infoTag)
            {
                return ch;
            }
        }

        UnityEngine.Debug.LogError("CharInfoElement not found[" + infoTag + "]");
        return null;
    }

    /// <summary>
    /// Order: fill an empty list from the assets, reconcile characters, then for each character
    /// reconcile its entries and copy the saved flags onto the asset. Example: assets A, B, C
    /// against saved A, B give counts 3 and 2, so CheckCharInfoData appends C with the asset's
    /// flags.
    /// </summary>
    public void SetData()
    {
        CharacterInfoData[] charInfoData = CharInfoManager.Instance.charInfoData;

        if (listCharInfo.Count == 0) { Add(); }

        //Check length
        if (charInfoData.Length != listCharInfo.Count)
        {
            // Reconciliation runs only when the counts differ.
            CheckCharInfoData();
        }
        //----

        for (int i = 0; i < listCharInfo.Count; i++)
        {
            CharacterInfoData currentCID = CharInfoManager.Instance.GetCharInfoData(listCharInfo[i].charTag);

            CharacterInfoData.InfoData[] infoData = currentCID.infoData;
            CharInfoSer charInfoSer = listCharInfo[i];

            List<CharInfoElementSer> listInfo = charInfoSer.listInfo;

            //Check length
            if (infoData.Length != listInfo.Count)
            {
                // Entries are reconciled the same way, again only when the counts differ.
                CheckInfoData(infoData, listInfo);
            }

            for (int j = 0; j < listInfo.Count; j++)
            {
                // Sets flags only; CharInfoManager rebuilds the joined text afterwards.
                CharInfoManager.Instance.SetOCInfo(currentCID, listInfo[j].infoTag, listInfo[j].isOpen);
            }
        }
    }

    /// <summary>
    /// The add pass appends entries for asset tags missing from the save, and the remove pass drops
    /// saved tags with no asset. Removals are collected first so listCharInfo is not changed while
    /// it is scanned by index.
    /// </summary>
    private void CheckCharInfoData()
    {
        CharacterInfoData[] charInfoData = CharInfoManager.Instance.charInfoData;

        bool has = false;
        //Add
        for (int i = 0; i < charInfoData.Length; i++)
        {
            has = false;

            for (int j = 0; j < listCharInfo.Count; j++)
            {
                if (charInfoData[i].playerTag == listCharInfo[j].charTag)
                {
                    has = true;
                }
            }

            if (!has)
            {
                CharInfoSer charInfoSer = new CharInfoSer();
                charInfoSer.charTag = charInfoData[i].playerTag;
                charInfoSer.Add(charInfoData[i]);
                listCharInfo.Add(charInfoSer);
            }
        }

        //Remove
        List<CharInfoSer> removeList = new List<CharInfoSer>(5);

        for (int i = 0; i < listCharInfo.Count; i++)
        {
            has = false;

            for (int j = 0; j < charInfoData.Length; j++)
            {
                if (listCharInfo[i].charTag == charInfoData[j].playerTag)
                {
                    has = true;
                }
            }

            if (!has)
            {
                removeList.Add(listCharInfo[i]);
            }
        }

        for(int i = 0; i < removeList.Count; i++)
        {
            listCharInfo.Remove(removeList[i]);
            // The removed entry is also emptied: its tag is cleared and its element list emptied.
            removeList[i].Clear();
        }

        removeList.Clear();
    }

    /// <summary>
    /// Same two passes per character entry. New entries take the asset's current isOpen as their
    /// starting value, and entries for info tags no longer on the asset are dropped.
    /// </summary>
    private void CheckInfoData(CharacterInfoData.InfoData[] infoData, List<CharInfoElementSer> infoDataSer)
    {
        bool has = false;
        //Add
        for (int i = 0; i < infoData.Length; i++)
        {
            has = false;

            for (int j = 0; j < infoDataSer.Count; j++)
            {
                if (infoData[i].infoTag == infoDataSer[j].infoTag)
                {
                    has = true;
                }
            }

            if (!has)
            {
                CharInfoElementSer charInfoElementSer = new CharInfoElementSer(infoData[i].infoTag, infoData[i].isOpen);
                infoDataSer.Add(charInfoElementSer);
            }
        }

        //Remove
        List<CharInfoElementSer> removeList = new List<CharInfoElementSer>(5);

        for (int i = 0; i < infoDataSer.Count; i++)
        {
            has = false;

            for (int j = 0; j < infoData.Length; j++)
            {
                if (infoDataSer[i].infoTag == infoData[j].infoTag)
                {
                    has = true;
                }
            }

            if (!has)
            {
                removeList.Add(infoDataSer[i]);
            }
        }

        for (int i = 0; i < removeList.Count; i++)
        {
            infoDataSer.Remove(removeList[i]);
            removeList[i] = null;
        }

        removeList.Clear();
    }

    //private methods
    private void Clear()
    {
        for (int i = 0; i < listCharInfo.Count; i++)
        {
            CharInfoSer infoSer = listCharInfo[i];
            infoSer.Clear();
        }
        listCharInfo.Clear();
    }

    ////Serializable class
    [System.Serializable]
    public class CharInfoSer
    {
        public string charTag;
        public List<CharInfoElementSer> listInfo = new List<CharInfoElementSer>();

        /// <summary>
        /// Sets charTag again and appends one element per asset entry without clearing listInfo
        /// first.
        /// </summary>
        public void Add(CharacterInfoData charInfo)
        {
            charTag = charInfo.playerTag;
            CharacterInfoData.InfoData[] infoData = charInfo.infoData;

            for (int i = 0; i < infoData.Length; i++)
            {
                listInfo.Add(new CharInfoElementSer(infoData[i].infoTag, infoData[i].isOpen));
            }
        }

        public void Clear()
        {
            charTag = null;

            for (int i = 0; i < listInfo.Count; i++)
            {
                CharInfoElementSer infoElementSer = listInfo[i];
                infoElementSer = null;
            }

            listInfo.Clear();
        }
    }

    [System.Serializable]
    public class CharInfoElementSer
    {
        public string infoTag;
        public bool isOpen;

        public CharInfoElementSer(string tag, bool open)
        {
            infoTag = tag;
            isOpen = open;
        }
    }
}
//------------------------------//
[System.Serializable]
public class PlayerData
{
    public Vector3Ser playerPos;
    public Vector3Ser playerRot;
    public Group group = new Group();

    /// <summary>
    /// Exact string match against the three fixed group slots.
    /// </summary>
    public bool CheckInGroup(string tag)
    {
        for (int i = 0; i < 3; i++)
        {
            if (tag == group.charsGroup[i])
            {
                return true;
            }
        }
        return false;
    }
}
//--------------------------------//

/*
 * Holds every CharacterInfoData asset found under a Resources folder and keeps each asset's
 * per-entry open flags in step with the current save. Init sets the singleton and loads the
 * assets. It then has the save's CharsInfoSer push its stored flags onto them, and rebuilds each
 * asset's joined description and note text from the entries that are open. OpenInfo and CloseInfo
 * change one entry's flag on the asset and write the same flag into the save, so both copies stay
 * equal. Lookups scan linearly by tag, log an error and return null when nothing matches.
 */
using UnityEngine;

public class CharInfoManager : MonoBehaviour
{

    /// <summary>
    /// Filled by Resources.LoadAll in Init; lookups scan it by playerTag, so the first asset
    /// carrying a given tag wins.
    /// </summary>
    public CharacterInfoData[] charInfoData;

    public static CharInfoManager Instance;

    public void Init()
    {
        // Instance is set and the assets are loaded before SyncSerData runs, because
        // CharsInfoSer.SetData reaches this object through Instance and reads charInfoData.
        Instance = this;

        //Load CharacterInfoData from resources
        charInfoData = Resources.LoadAll<CharacterInfoData>("ScriptableObjects/GameData/CharacterInfo");

        // Needs ProfileData.Instance.currentSave to exist already; ProfileData calls Init only
        // after CheckProfile has loaded or created the profile.
        SyncSerData();

        for (int i = 0; i < charInfoData.Length; i++)
        {
            // Text is rebuilt after the saved flags were applied, so allDescription and allNote
            // reflect the save and not the asset defaults.
            UpdateInfo(charInfoData[i]);
        }
    }

    //---------------- Save -------------------- //
    public void SyncSerData(bool up = false)
    {
        // SetData reconciles the save's entries with the assets and copies every saved isOpen flag
        // onto the matching asset entry.
        ProfileData.Instance.currentSave.charsInfoSer.SetData();

        // With up true the joined text is rebuilt as well; ProfileData.LoadData passes true so the
        // text matches the flags of the slot just loaded.
        if (up)
        {
            for (int i = 0; i < charInfoData.Length; i++)
            {
                UpdateInfo(charInfoData[i]);
            }
        }
    }

    //----------------------------------------- //
    public void OpenInfo(string playerTag, string infoTag)
    {
        // The local shadows the field. GetCharInfoData returns null for an unknown tag and
        // GetInfoElement then dereferences it, so both tags must exist.
        CharacterInfoData charInfoData = GetCharInfoData(playerTag);

        CharacterInfoData.InfoData infoData = GetInfoElement(charInfoData, infoTag);
        // GetInfoElement can return null, so InfoData is a reference type and this assignment
        // changes the entry held in the asset itself.
        infoData.isOpen = true;

        // Rebuilds the joined text so the newly opened entry's description and note appear in it.
        UpdateInfo(charInfoData);


        // The save keeps its own flag per character and info tag, so the asset change alone would
        // be lost on the next load.
        ProfileData.Instance.currentSave.charsInfoSer.UpdateCharInfo(playerTag, infoTag, true);
    }

    /// <summary>
    /// Same steps as OpenInfo with the flag set to false, so the entry drops out of the rebuilt
    /// text.
    /// </summary>
    public void CloseInfo(string playerTag, string infoTag)
    {
        CharacterInfoData charInfoData = GetCharInfoData(playerTag);

        CharacterInfoData.InfoData infoData = GetInfoElement(charInfoData, infoTag);
        infoData.isOpen = false;

        UpdateInfo(charInfoData);

        ProfileData.Instance.currentSave.charsInfoSer.UpdateCharInfo(playerTag, infoTag, false);
    }

    /// <summary>
    /// Sets the flag only: no text rebuild and no write to the save. CharsInfoSer.SetData uses it
    /// while copying saved flags in, and the callers rebuild afterwards.
    /// </summary>
    public void SetOCInfo(CharacterInfoData charInfoData, string tag, bool open)
    {
        CharacterInfoData.InfoData infoData = GetInfoElement(charInfoData, tag);
        infoData.isOpen = open;
    }

    /// <summary>
    /// Rebuilds from scratch; each open entry adds its text plus a newline, in array order.
    /// Example: entries A open, B closed, C open give allDescription "A\nC\n", using their
    /// description fields. With no open entries both strings stay empty.
    /// </summary>
    private void UpdateInfo(CharacterInfoData charInfoData)
    {
        CharacterInfoData.InfoData[] infoData = charInfoData.infoData;

        charInfoData.allDescription = string.Empty;
        charInfoData.allNote = string.Empty;

        for (int i = 0; i < infoData.Length; i++)
        {
            if (infoData[i].isOpen)
            {
                charInfoData.allDescription += infoData[i].description + "\n";
                charInfoData.allNote += infoData[i].note + "\n";
            }
        }
    }

    /// <summary>
    /// Same rebuild as the private overload, found by tag; an unknown tag leads to a null
    /// dereference after the logged error.
    /// </summary>
    public void UpdateInfo(string playerTag)
    {
        CharacterInfoData charInfoData = GetCharInfoData(playerTag);

        CharacterInfoData.InfoData[] infoData = charInfoData.infoData;

        charInfoData.allDescription = string.Empty;
        charInfoData.allNote = string.Empty;

        for (int i = 0; i < infoData.Length; i++)
        {
            if (infoData[i].isOpen)
            {
                charInfoData.allDescription += infoData[i].description + "\n";
                charInfoData.allNote += infoData[i].note + "\n";
            }
        }
    }

    /// <summary>
    /// Returns the entry's text whether or not the entry is open.
    /// </summary>
    public string GetDescription(string playerTag, string infoTag)
    {
        CharacterInfoData charInfoData = GetCharInfoData(playerTag);

        CharacterInfoData.InfoData infoData = GetInfoElement(charInfoData, infoTag);

        return infoData.description;
    }

    public string GetNote(string playerTag, string infoTag)
    {
        CharacterInfoData charInfoData = GetCharInfoData(playerTag);

        CharacterInfoData.InfoData infoData = GetInfoElement(charInfoData, infoTag);

        return infoData.note;
    }

    /// <summary>
    /// Linear scan; the first asset whose playerTag equals the argument is returned, otherwise an
    /// error is logged and null returned.
    /// </summary>
    public CharacterInfoData GetCharInfoData(string playerTag)
    {
        for (int i = 0; i < charInfoData.Length; i++)
        {
            if (charInfoData[i].playerTag == playerTag)
            {
                return charInfoData[i];
            }
        }

        Debug.LogError("CharInfoData not found[" + playerTag + "]");
        return null;
    }

    /// <summary>
    /// Linear scan of the asset's entries by infoTag; the first match wins, otherwise an error is
    /// logged and null returned.
    /// </summary>
    public CharacterInfoData.InfoData GetInfoElement(CharacterInfoData charInfoData, string infoTag)
    {
        CharacterInfoData.InfoData[] infoData = charInfoData.infoData;

        for (int i = 0; i < infoData.Length; i++)
        {
            if (infoData[i].infoTag == infoTag)
            {
                return infoData[i];
            }
        }

        Debug.LogError("InfoData not found[" + infoTag + "]");
        return null;
    }

}

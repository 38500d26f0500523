/*
 * Keeps the player's progress in static fields and in lists on one SaveLoad component, and writes
 * or reads all of it as one binary file in Unity's persistent data folder. Saving builds a fresh
 * AllCharData snapshot with SaveAllData, which also turns the objects in eMachine's player slot
 * arrays into savedItem and savedCharacter records, and then serializes it with BinaryFormatter.
 * Loading deserializes the snapshot, and LoadAllData pushes each value back into SaveLoad,
 * SleepingMode and the slot objects before it refreshes settings, team and localization. Save and
 * ForceSave do nothing on their first call after the component is created or after HardReset.
 * Start must set Instance before either snapshot method runs, because both reach the manager
 * through it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Serializable so that quest records can be stored inside AllCharData's quest list; SaveAllData
/// reads DaysToExpire and GotQuestAtDay to decide whether a quest is kept.
/// </summary>
[System.Serializable]
public class QuestItemDataNew
{
	public string id_name;
	public string the_name;		//quest name
	public string description;
	public string q_owner;	//the person, from whom player received a quest
	public bool gotQuest;
	public bool isCompleted;
	public bool rewardGiven = false;
	public string qCondition;
	public int qInt;	//for conditions where quantity of something is taken
	public int q_was_at;
	public questConditionType qType;
    /// <summary>
    /// A value of zero or less means the quest never expires; otherwise it is counted in days from
    /// GotQuestAtDay.
    /// </summary>
    public int DaysToExpire;
    public int GotQuestAtDay;
}

/// <summary>
/// Most progress lives in static fields, so every scene shares it, while the lists and scene data
/// live on the single instance that Start stores in Instance.
/// </summary>
public class SaveLoad : MonoBehaviour
{
    public static bool sawSkippableAd = false;
    public static string GamePhaseVersion = "Early Access, latest update: May, 20";

    public static bool TargetedADS = true;
    public static bool ShowGDPR = true;

    public static bool NewGame = true;

    public static bool SoundOn = true;
    public static bool MusicOn = true;

    public static int TestingPhase = 2;

    public static StoryPhase StoryState;

    public static string charName = "";
    public static int Coins = 5000;
    public static int Tokens = 10;
    public static int Energy = 10;
    public static int Days = 1;

    public static string inTeam1 = "";
    public static string inTeam2 = "";
    public static string inTeam3 = "";

    public static int mission1Stage = 0;

    public static int STR_stone = 0;
    public static int DEX_stone = 0;
    public static int PER_store = 0;
    public static int MND_stone = 0;

    //modable stuff here
    public static bool GameOwned = false;
    public static int StoryStage = 0;

    /// <summary>
    /// Stays null until Start runs; AllCharData dereferences it while saving and loading.
    /// </summary>
    public static SaveLoad Instance;

    /// <summary>
    /// Set true by Load when the file exists; set false by Load or ReadDataX when it does not, and
    /// by HardReset.
    /// </summary>
    public static bool fileLoaded = false;

    public bool isLoaded;

    /// <summary>
    /// Optional reference; when it is assigned, Load clears its data before it reads the file.
    /// </summary>
    public GD_MECHANIZM GD_m;

    public static int QualityX;

    public static Gender charGender;
    public static theElement charElement;

    public static string nameTagColor;

    public UnityEngine.UI.Text theText;

    public string LastSavedScene;
    public GameMode CurrentLocation = GameMode.NEW_GAME;
    public string gameLanguage = "English";

    public static int Pop = 0;

    /// <summary>
    /// HardReset zeroes these entries in place instead of clearing them, so the list keeps its
    /// length and resource indices stay valid.
    /// </summary>
    public List<int> allResourcesSaved = new List<int>();
    public List<sNum> Blueprints = new List<sNum>();
    public List<sNum> Kills = new List<sNum>();
    public List<QuestItemDataNew> AllQuests = new List<QuestItemDataNew>();
    public List<string> sTriggers = new List<string>();
    public List<sNum> sNums = new List<sNum>();
    public List<sNumList> Missions = new List<sNumList>();

    public List<string> sTurtorial = new List<string>();


    public List<sNum> purchaseHistory = new List<sNum>();

    /// <summary>
    /// Matches only the exact uppercase codes, and "PER" reads the PER_store field; any other
    /// string returns 0.
    /// </summary>
    public int GetStatByString(string stat)
    {
        if (stat == "STR")
            return SaveLoad.STR_stone;
        else if (stat == "DEX")
            return SaveLoad.DEX_stone;
        else if (stat == "PER")
            return SaveLoad.PER_store;
        else if (stat == "MND")
            return SaveLoad.MND_stone;

        return 0;
    }

    /// <summary>
    /// Restores new-game values in memory only and leaves the save file on disk; charName, gender,
    /// element, language and the ad flags are not changed here.
    /// </summary>
    public void HardReset()
    {
        SaveLoad.fileLoaded = false;
        SaveLoad.NewGame = true;
        SaveLoad.TestingPhase = 2;
        SaveLoad.Coins = 5000;
        SaveLoad.Pop = 0;
        SaveLoad.Tokens = 50;
        SaveLoad.Energy = 10;
        SaveLoad.Days = 1;
        SaveLoad.inTeam1 = "";
        SaveLoad.inTeam2 = "";
        SaveLoad.inTeam3 = "";
        SaveLoad.mission1Stage = 1;

        SaveLoad.STR_stone = 3;
        SaveLoad.DEX_stone = 3;
        SaveLoad.PER_store = 3;
        SaveLoad.MND_stone = 3;

        for (int i = 0; i < allResourcesSaved.Count; i++)
        {
            allResourcesSaved[i] = 0;
        }
        Blueprints.Clear();
        Kills.Clear();
        AllQuests.Clear();
        purchaseHistory.Clear();
        sTriggers.Clear();
        sTurtorial.Clear();
        sNums.Clear();
        Missions.Clear();

        // With firstSave true again, the next Save or ForceSave only clears the flag, so the reset
        // state is not written by that call.
        firstSave = true;
        StoryStage = 0;
    }

    /// <summary>
    /// Adds newValue to the stat instead of replacing it, so STR_stone 3 with newValue 2 becomes 5;
    /// an unknown code changes nothing but still triggers Save.
    /// </summary>
    public void SetStatByString(string stat, int newValue)
    {
        if (stat == "STR")
            SaveLoad.STR_stone += newValue;
        else if (stat == "DEX")
            SaveLoad.DEX_stone += newValue;
        else if (stat == "PER")
            SaveLoad.PER_store += newValue;
        else if (stat == "MND")
            SaveLoad.MND_stone += newValue;

        // Save may still skip the write because of firstSave or the current game mode.
        Save();
    }

    /// <summary>
    /// When more than one SaveLoad starts, the last one to run Start becomes Instance.
    /// </summary>
    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Hides the given object first, then reads the save file into memory.
    /// </summary>
    public void ProceedToGame(GameObject closer) {
        closer.SetActive(false);
        Load();
    }

    public int GetCoins()
    { return Coins; }

    /// <summary>
    /// No range check, so a negative amount subtracts; every change triggers Save.
    /// </summary>
    public void AddCoins(int the_number)
    {
        int old = Coins;
        Coins = old + the_number;
        Save();
    }

    /// <summary>
    /// No check against the balance, so Coins can go below zero; it saves after the change.
    /// </summary>
    public void TakeCoins(int the_number)
    {
        int old = Coins;
        Coins = old - the_number;
        Save();
    }

    public int GetTokens()
    {
        return Tokens;
    }
    public void AddTokens(int the_number)
    {
        int old = Tokens;
        Tokens = old + the_number;
        Save();
    }

    public void TakeTokens(int the_number)
    {
        int old = Tokens;
        Tokens = old - the_number;
        Save();
    }

    /// <summary>
    /// True when the cost fits the balance, for example 10 tokens and a cost of 10 gives true, a
    /// cost of 11 gives false; any negative cost gives true.
    /// </summary>
    public bool CanUseTokens(int the_cost)
    {
        if (the_cost <= Tokens)
        { return true; }

        return false;
    }

    /// <summary>
    /// Removes only the file; values already in memory stay as they are.
    /// </summary>
    public void DeleteSaveData()
    {
        if (File.Exists(Application.persistentDataPath + "/gameDataX.rin"))
        {
            File.Delete(Application.persistentDataPath + "/gameDataX.rin");
        }
    }

    /// <summary>
    /// The deserialized snapshot is used only for ReadAllData, which logs the current in-memory
    /// values, so no stored value is applied; without a file it marks nothing loaded and switches
    /// localization to English.
    /// </summary>
    public void ReadDataX()
    {
        if (File.Exists(Application.persistentDataPath + "/gameDataX.rin"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/gameDataX.rin", FileMode.Open);

            // The cast throws if the file holds a different serialized type.
            AllCharData ACD = (AllCharData)bf.Deserialize(file);

            file.Close();

            ACD.ReadAllData();
        }
        else
        {
            fileLoaded = false;
            KOI.Instance.theLocChanger.ChangeAllLoc("English");
        }
    }
    /// <summary>
    /// Gathers the whole snapshot before File.Create, so the old file is replaced only after
    /// SaveAllData has finished.
    /// </summary>
    private void SaveProgress()
    {
        if (Instance == null)
        {
            Debug.LogError("Error saving game! No save/load manager found.");
        }
        BinaryFormatter bf = new BinaryFormatter();

        AllCharData ACD = new AllCharData();

        ACD.SaveAllData();

        // The file is created only once the data is gathered, and closed even if writing fails.
        using FileStream file = File.Create(Application.persistentDataPath + "/gameDataX.rin");
        bf.Serialize(file, ACD);
        file.Close();

        Debug.Log("Save successfull at " + Time.time);
    }
    /// <summary>
    /// Skips the BATTLE and SCENE mode check that Save applies, but still swallows the first call
    /// after creation or HardReset.
    /// </summary>
    public void ForceSave()
    {
        if (firstSave)
        {
            firstSave = false;
            Debug.Log("Save on load in disabled.");
            return;
        }

        Debug.Log("Game saved forcefully at " + Time.time);
        SaveProgress();
    }
    public void Save()
    {
        if (firstSave)
        {
            firstSave = false;
            Debug.Log("Save on load in disabled.");
            return;
        }

        // During a battle or scene no file is written; changes stay in memory until a later save
        // that passes this check.
        if (WorldManager.currentGameMode == GameMode.BATTLE || WorldManager.currentGameMode == GameMode.SCENE)
        {
            Debug.Log("Save game command was issued during inappropriate mode: " + WorldManager.currentGameMode.ToString() + "at " + Time.time);
            return;
        }

        SaveProgress();
    }

    /// <summary>
    /// Clears GD_m, then replaces the in-memory state from the file; isLoaded and the WorldManager
    /// name update happen only when the file exists.
    /// </summary>
    public void Load()
    {
        if (GD_m != null)
            GD_m.ClearData();

        if (File.Exists(Application.persistentDataPath+ "/gameDataX.rin"))
        {
            fileLoaded = true;

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/gameDataX.rin", FileMode.Open);
            AllCharData ACD = (AllCharData)bf.Deserialize(file);

            file.Close();

            ACD.LoadAllData();

            // WorldManager is optional here, so loading also works in scenes without one.
            if (WorldManager.Instance != null)
                WorldManager.Instance.CreateName();
            Debug.Log("Load successfull at " + Time.time);
            isLoaded = true;
        }
        else
        {
            fileLoaded = false;
            Debug.Log("Load failed: data not found");
        }
    }



    /// <summary>
    /// Starts true on every new component, which is why the first save request per instance is
    /// dropped.
    /// </summary>
    bool firstSave = true;
}

/// <summary>
/// Serialized snapshot that mirrors SaveLoad's state; the field initializers are overwritten by
/// SaveAllData before a save, so they show up only if an object is used without it.
/// </summary>
[System.Serializable]
class AllCharData
{
    public bool ShowGDPR;
    public bool sawSkippableAd;

    public bool NewGame = true;
    public bool TargetADS;

    public string GamePhaseVersion;
    public string GameLanguage;

    public StoryPhase StoryState;

    public int TestingPhase;
    public int StoryStage = 0;

    public string CharName;
    public Gender CharGender;
    public theElement charElement;
    public string nameTagColor;

    //Score things
    public int Coins;
    public int Pop;
    public int Tokens;
    public int Energy;
    public int Days;
    public int QualityX;
    public bool SoundOn;
    public bool MusicOn;

    //Team things

    public string inTeam1;
    public string inTeam2;
    public string inTeam3;

    //STATS!!
    public int STR_stone = 5;
    public int DEX_stone = 5;
    public int PER_store = 5;
    public int MND_stone = 5;

    //modable stuff here

    public bool GameOwned = false;

    public bool isSleeping = false;

    /// <summary>
    /// SleepingMode.NewDate is stored here and returned to it by LoadAllData.
    /// </summary>
    public DateTime sleepTime;

    public string LastSavedScene;
    public GameMode CurrentLocation;

    public List<string> sTurtorial = new List<string>();

    /// <summary>
    /// These lists are parallel to eMachine's slot arrays: LoadAllData reads entry i for slot i, so
    /// each saved list needs at least as many entries as its slot array.
    /// </summary>
    public List<savedItem> newAllWeapons = new List<savedItem>();
    public List<savedItem> newAllCraftWeapons = new List<savedItem>();
    public List<savedItem> newAllDevices = new List<savedItem>();
    public List<savedItem> newAllMagic = new List<savedItem>();
    public List<savedCharacter> allPlayerChars = new List<savedCharacter>();

    public List<int> allCraftResources = new List<int>();

    public List<sNum> blueprints = new List<sNum>();

    public List<sNum> purchaseHistory = new List<sNum>();

    public List<string> striggers = new List<string>();
    public List<sNum> sNums = new List<sNum>();
    public List<sNumList> Missions = new List<sNumList>();
    public List<sNum> Kills = new List<sNum>();
    public List<QuestItemDataNew> AllQuests = new List<QuestItemDataNew>();

	/// <summary>
	/// Builds one semicolon-separated log line from the current SaveLoad statics, SleepingMode and
	/// the names in each player slot array; none of this snapshot's own fields are read.
	/// </summary>
	public void ReadAllData()
	{
		Debug.Log("Loading data...");

		string allData = "Current Data";
		allData += ";       > NewGame: " + SaveLoad.NewGame;
		allData += ";       > StoryStage: " + SaveLoad.StoryStage;
		allData += ";       > CharName: " + SaveLoad.charName;
		allData += ";       > Phase: " + SaveLoad.TestingPhase;
		allData += ";       > CharGender: " + SaveLoad.charGender;
		allData += ";       > Coins: "		+ SaveLoad.Instance.GetCoins();
		allData += ";       > Pop: "		+ SaveLoad.Pop;
		allData += ";       > Tokens: "		+ SaveLoad.Instance.GetTokens();
		allData += ";       > Energy: "		+ SaveLoad.Energy;
		allData += ";       > Days: "		+ SaveLoad.Days;
		allData += ";       > STR_stone: " + SaveLoad.STR_stone;
		allData += ";       > DEX_stone: " + SaveLoad.DEX_stone;
		allData += ";       > PER_stone: " + SaveLoad.PER_store;
		allData += ";       > MND_stone: " + SaveLoad.MND_stone;
		allData += ";       > Crew1: " + SaveLoad.inTeam1;
		allData += ";       > Crew2: " + SaveLoad.inTeam2;
		allData += ";       > Crew3: " + SaveLoad.inTeam3;
		allData += ";       > mission1Stage: " + SaveLoad.mission1Stage;
		allData += ";       > NewDate: " + SleepingMode.NewDate;
		allData += ";       > isSleeping: " + SleepingMode.isSleeping;
		allData += ";       >";

        allData += "; Characters: ";
        Character TMP;
        foreach (Character temp in eMachine.Instance.charSlots_Player)
        {
            TMP = temp;
            allData += TMP.name + ";";
        }

        allData += ";       >";
        allData += "; WeaponC: ";
        Weapon TMPW;
        foreach (Weapon tempW in eMachine.Instance.weaponSlots_Player)
        {
            TMPW = tempW;
            allData += TMPW.name + TMPW.name + ";";
        }

        allData += ";       >";
        allData += "; WeaponS: ";
        Weapon TMPW2;
        foreach (Weapon tempW2 in eMachine.Instance.standartWaeponSlots_Player)
        {
            TMPW2 = tempW2;
            allData += TMPW2.name + ";";
        }

        allData += ";       >";
        allData += "; Device: ";
        Device TMPD;
        foreach (Device tempD in eMachine.Instance.standartDeviceSlots_Player)
        {
            TMPD = tempD;
            allData += TMPD.name + ";";
        }

        allData += ";       >";
        allData += "; Devices: ";
        Magic TMPM;
        foreach (Magic tempM in eMachine.Instance.standartMagicSlots_Player)
        {
            TMPM = tempM;
            allData += TMPM.name + string.Empty;
        }

        Debug.Log(allData);
	}

	/// <summary>
	/// Copies the current state into this snapshot. sTurtorial, purchaseHistory, allCraftResources
	/// and Missions are assigned by reference, so whatever they hold when Serialize runs is
	/// written. Triggers, numbers, quests, blueprints and kills are copied one element at a time
	/// into this object's own lists.
	/// </summary>
	public void SaveAllData()
	{
		GameOwned = SaveLoad.GameOwned;

		TargetADS = SaveLoad.TargetedADS;
        ShowGDPR = SaveLoad.ShowGDPR;
        sawSkippableAd = SaveLoad.sawSkippableAd;

		GameLanguage = SaveLoad.Instance.gameLanguage;
		GamePhaseVersion = SaveLoad.GamePhaseVersion;
		StoryState = SaveLoad.StoryState;
		NewGame = SaveLoad.NewGame;
		TestingPhase = SaveLoad.TestingPhase;
		StoryStage = SaveLoad.StoryStage;

		CharName = SaveLoad.charName;
		CharGender = SaveLoad.charGender;
		charElement = SaveLoad.charElement;
		nameTagColor = SaveLoad.nameTagColor;

		QualityX = SaveLoad.QualityX;
		SoundOn = SaveLoad.SoundOn;
		MusicOn = SaveLoad.MusicOn;

		Coins = SaveLoad.Instance.GetCoins();
		Pop = SaveLoad.Pop;
		Tokens = SaveLoad.Instance.GetTokens();
		Energy = SaveLoad.Energy;
		Days = SaveLoad.Days;

		STR_stone = SaveLoad.STR_stone;
		DEX_stone = SaveLoad.DEX_stone;
		PER_store = SaveLoad.PER_store;
		MND_stone = SaveLoad.MND_stone;

		inTeam1 = SaveLoad.inTeam1;
		inTeam2 = SaveLoad.inTeam2;
		inTeam3 = SaveLoad.inTeam3;

		LastSavedScene = SaveLoad.Instance.LastSavedScene;
		CurrentLocation = SaveLoad.Instance.CurrentLocation;

		sTurtorial = SaveLoad.Instance.sTurtorial;
		purchaseHistory = SaveLoad.Instance.purchaseHistory;

		allCraftResources = SaveLoad.Instance.allResourcesSaved;
		sleepTime = SleepingMode.NewDate;
		isSleeping = SleepingMode.isSleeping;

		Missions = SaveLoad.Instance.Missions;

		// Each slot object becomes a new record, in the slot array's order, so list index i
		// matches slot index i on load.
		allPlayerChars.Clear();
		Character tmpChar;
		savedCharacter TMP;
		foreach (Character temp in eMachine.Instance.charSlots_Player)
		{
			TMP = new savedCharacter();
			tmpChar = temp;
			TMP.SaveChar(tmpChar, TMP);
			allPlayerChars.Add(TMP);
		}

		newAllWeapons.Clear();
		savedItem TMP4;
		Weapon tempSW;
		foreach (Weapon temp4 in eMachine.Instance.standartWaeponSlots_Player)
		{
			TMP4 = new savedItem();

			tempSW = temp4;

			TMP4.SaveItem(tempSW, ItemType.Weapon);

			newAllWeapons.Add(TMP4);
		}

		newAllCraftWeapons.Clear();
		savedItem TMP3;
		Weapon tempW;
		foreach (Weapon temp3 in eMachine.Instance.weaponSlots_Player)
		{
			TMP3 = new savedItem();

			tempW = temp3;

			TMP3.SaveItem(tempW, ItemType.Weapon);

			newAllCraftWeapons.Add(TMP3);
		}

		newAllDevices.Clear();
		savedItem Temp2;
		Device tempS;
		foreach (Device tempD in eMachine.Instance.standartDeviceSlots_Player)
		{
			Temp2 = new savedItem();

			tempS = tempD;

			Temp2.SaveItem(tempS, ItemType.Device);

			newAllDevices.Add(Temp2);
		}

		newAllMagic.Clear();
		savedItem Temp3;
		Magic tempMo;
		foreach (Magic tempM in eMachine.Instance.standartMagicSlots_Player)
		{
			Temp3 = new savedItem();

			tempMo = tempM;

			Temp3.SaveItem(tempMo, ItemType.Magic);

			newAllMagic.Add(Temp3);
		}

		striggers.Clear();
		foreach (string str in SaveLoad.Instance.sTriggers)
		{
			striggers.Add(str);
		}

		sNums.Clear();
		foreach (sNum aNum in SaveLoad.Instance.sNums)
		{
			sNums.Add(aNum);
		}

		// Null quests are dropped, and so are expired ones.
		AllQuests.Clear();
		foreach (QuestItemDataNew quest in SaveLoad.Instance.AllQuests)
		{
            if (quest != null)
            {
                // Kept while the expiry day has not passed or when the quest has no expiry:
                // GotQuestAtDay 4 with DaysToExpire 3 is kept up to Days 7 and dropped from Days
                // 8; DaysToExpire 0 is always kept.
                if (quest.DaysToExpire + quest.GotQuestAtDay >= SaveLoad.Days || quest.DaysToExpire <= 0)
                {
                    AllQuests.Add(quest);
                }
            }
		}

		blueprints.Clear();
		foreach (sNum aNum in SaveLoad.Instance.Blueprints)
		{
			blueprints.Add(aNum);
		}

		Kills.Clear();
		foreach (sNum aNum in SaveLoad.Instance.Kills)
		{
			Kills.Add(aNum);
		}
	}

	/// <summary>
	/// Restores the snapshot into live state in a fixed order: flags, scalar values, then slot
	/// objects, then lists, then the UI refreshes that depend on them.
	/// </summary>
	public void LoadAllData()
	{
		SaveLoad.GameOwned = GameOwned;

		SaveLoad.ShowGDPR = ShowGDPR;
		SaveLoad.sawSkippableAd = sawSkippableAd;
		SaveLoad.TargetedADS = TargetADS;

		// Without KOI only the ownership and ad flags are restored; every other value keeps its
		// current state.
		if (KOI.Instance == null)
		{
			return;
		}

		if (KOI.Instance.EAW != null)
		{
			Debug.Log("Checking for version...");
			// Compares the version string stored in the file with the current build's constant;
			// any difference shows the EAW panel, and a match hides it.
			if (SaveLoad.GamePhaseVersion != GamePhaseVersion)
			{
				Debug.Log("NEW: " + GamePhaseVersion + ", OLD: " + SaveLoad.GamePhaseVersion);
				KOI.Instance.EAW.ShowHideThis(true);
			}
			else
				KOI.Instance.EAW.ShowHideThis(false);
		}

		SaveLoad.Instance.gameLanguage = GameLanguage;

		SaveLoad.StoryState = StoryState;

		SaveLoad.NewGame = NewGame;
		SaveLoad.TestingPhase = TestingPhase;
		SaveLoad.StoryStage = StoryStage;

		SaveLoad.charName = CharName;
		SaveLoad.charGender = CharGender;
		SaveLoad.charElement = charElement;
		SaveLoad.nameTagColor = nameTagColor;

		SaveLoad.Coins = Coins;
		SaveLoad.Tokens = Tokens;
		SaveLoad.Pop = Pop;
		SaveLoad.Energy = Energy;
		SaveLoad.Days = Days;

		SaveLoad.QualityX = QualityX;
		SaveLoad.SoundOn = SoundOn;
		SaveLoad.MusicOn = MusicOn;

		SaveLoad.inTeam1 = inTeam1;
		SaveLoad.inTeam2 = inTeam2;
		SaveLoad.inTeam3 = inTeam3;

		SaveLoad.STR_stone = STR_stone;
		SaveLoad.DEX_stone = DEX_stone;
		SaveLoad.PER_store = PER_store;
		SaveLoad.MND_stone = MND_stone;

		SaveLoad.Instance.LastSavedScene = LastSavedScene;
		SaveLoad.Instance.CurrentLocation = CurrentLocation;

		// The loaded list objects replace the manager's lists outright rather than being copied
		// into them.
		SaveLoad.Instance.allResourcesSaved = allCraftResources;
		SaveLoad.Instance.purchaseHistory = purchaseHistory;

		SleepingMode.isSleeping = isSleeping;
		SleepingMode.NewDate = sleepTime;

		SaveLoad.Instance.Missions = Missions;


		// Runs after SoundOn and MusicOn have been assigned, so the refresh sees the loaded
		// values.
		NewSettings.Instance.RefreshSoundMusicState();

		// Loads slot i from entry i; a saved list shorter than the slot array throws once i passes
		// its end.
		for (int i = 0; i < eMachine.Instance.weaponSlots_Player.Length; i++)
		{
			if (newAllCraftWeapons[i] != null)
			{
				newAllCraftWeapons[i].LoadItem((Weapon)eMachine.Instance.weaponSlots_Player[i], ItemType.Weapon);

				Weapon tmp = (Weapon)eMachine.Instance.weaponSlots_Player[i];
				// Slots from weaponSlots_Player are marked crafted and those from the standard
				// weapon slots are marked not crafted, so the flag follows the slot array and not
				// the saved item.
				tmp.isCrafted = true;
			}
		}

		for (int i = 0; i < eMachine.Instance.standartWaeponSlots_Player.Length; i++)
		{
			if (newAllWeapons[i] != null)
			{
				newAllWeapons[i].LoadItem((Weapon)eMachine.Instance.standartWaeponSlots_Player[i], ItemType.Weapon);

				Weapon tmp = (Weapon)eMachine.Instance.standartWaeponSlots_Player[i];
				tmp.isCrafted = false;
			}
		}

		for (int i = 0; i < eMachine.Instance.standartDeviceSlots_Player.Length; i++)
		{
			if (newAllDevices[i] != null)
			{
				newAllDevices[i].LoadItem((Device)eMachine.Instance.standartDeviceSlots_Player[i], ItemType.Device);
			}
		}

		for (int i = 0; i < eMachine.Instance.standartMagicSlots_Player.Length; i++)
		{
			if (newAllMagic != null)
			{
				newAllMagic[i].LoadItem((Magic)eMachine.Instance.standartMagicSlots_Player[i], ItemType.Magic);
			}
		}

		// One savedCharacter is reused only as a loader; the data for each slot comes from
		// allPlayerChars[i].
		savedCharacter tmpC = new savedCharacter();

		for (int i = 0; i < eMachine.Instance.charSlots_Player.Length; i++)
		{
			tmpC.LoadChar((Character)eMachine.Instance.charSlots_Player[i], allPlayerChars[i]);
		}

		// These lists are cleared and refilled instead of replaced, so other code that holds the
		// same list objects sees the loaded contents.
		SaveLoad.Instance.sTriggers.Clear();
		foreach (string str in striggers)
		{
			SaveLoad.Instance.sTriggers.Add(str);
		}

		SaveLoad.Instance.sNums.Clear();
		foreach (sNum aNum in sNums)
		{
			SaveLoad.Instance.sNums.Add(aNum);
		}

		SaveLoad.Instance.AllQuests.Clear();
		foreach (QuestItemDataNew Q in AllQuests)
		{
			SaveLoad.Instance.AllQuests.Add(Q);
		}

		SaveLoad.Instance.Blueprints.Clear();
		foreach (sNum aNumA in blueprints)
		{
			SaveLoad.Instance.Blueprints.Add(aNumA);
		}

		SaveLoad.Instance.Kills.Clear();
		foreach (sNum Num in Kills)
		{
			SaveLoad.Instance.Kills.Add(Num);
		}

		SaveLoad.Instance.sTurtorial = sTurtorial;
		// Applies the quality level after SaveLoad.QualityX has been restored above.
		NewSettings.Instance.SetCurrentQ(SaveLoad.QualityX);
		RinTeamManager.Instance.ComplexUpdate(true);
		// A save without a stored language falls back to English.
		if (SaveLoad.Instance.gameLanguage != null)
		{
			KOI.Instance.theLocChanger.ChangeAllLoc(SaveLoad.Instance.gameLanguage);
		}
		else
		{
			KOI.Instance.theLocChanger.ChangeAllLoc("English");
		}
	}
}

/// <summary>
/// BinaryFormatter writes private fields too, so these private members are still saved and
/// restored.
/// </summary>
[System.Serializable]
class savedItem
{
    string name;
    string tag_ref;
    float Damage;
    int starz;
    int PlusFactor;
    theElement iElement;
    theStat iStat;
    CharacterParams baseParam;
    List<sNum> buffs = new List<sNum>();
    List<string> action_tags = new List<string>();

    /// <summary>
    /// Copies the item's values and resolves its actions to their tags so they can be looked up
    /// again on load; null actions are skipped, and buff entries are added to this record's own
    /// list.
    /// </summary>
    public void SaveItem(ItemBase sorc, ItemType iType)
    {
        if (sorc == null) { Debug.LogError("This slot somehow doesn't exist!.."); }
        name = sorc.name;
        tag_ref = sorc.referal_tag;
        starz = sorc.starz;
        PlusFactor = sorc.PlusFactor;
        Damage = sorc.Damage;
        action_tags.Clear();
        buffs.Clear();
        iStat = sorc.the_stat;
        iElement = sorc.the_element;
        baseParam = sorc.main_param;
        foreach (HeroDataModel.Action action in sorc.actions)
        {
            if (action != null)
            {
                action_tags.Add(action.tag);
            }
        }
        foreach (sNum buff in sorc.buffList)
        {
            buffs.Add(buff);
        }
    }

    /// <summary>
    /// Does nothing unless both tag_ref and name are non-empty. Otherwise it clones the inventory
    /// template that matches tag_ref for the item type, then overwrites the clone with the saved
    /// values.
    /// </summary>
    public void LoadItem(ItemBase targ, ItemType iType)
    {
        if (tag_ref != string.Empty && name != string.Empty)
        {
            switch (iType)
            {
                case ItemType.Weapon:
                    targ.eClone(eMachine.Instance.FindInvWeaponByTag(tag_ref));
                    break;

                case ItemType.Device:
                    targ.eClone(eMachine.Instance.FindInvDeviceByTag(tag_ref));
                    break;

                case ItemType.Magic:
                    targ.eClone(eMachine.Instance.FindInvMagicByTag(tag_ref));
                    break;
            }

            // These assignments come after eClone so the saved values take priority over the
            // template's values.
            targ.the_element = iElement;
            targ.the_stat = iStat;
            targ.main_param = baseParam;
            targ.name = name;
            targ.starz = starz;
            targ.PlusFactor = PlusFactor;
            targ.Damage = Damage;
            targ.actions.Clear();
            targ.buffList.Clear();
            foreach (string tag in action_tags)
            {
                // Actions are found again by tag through eMachine, so an action stored as a tag is
                // rebuilt from the current action data.
                targ.actions.Add(eMachine.Instance.FindActionByTag(tag));
            }
            foreach (sNum buff in buffs)
            {
                targ.buffList.Add(buff);
            }
        }
    }
}

/*
 * Manages the save profile for the map scene. On Awake, when a Player exists, it becomes the
 * singleton and initializes the scene's containers and managers in a fixed order. It then loads
 * Player.data from the persistent data folder or creates a new profile. A profile holds an
 * autosave, five slot saves and settings, and is written whole with BinaryFormatter. currentSave
 * is the working copy. Slots are deep-cloned into it on load and cloned back out on SaveData and
 * on quit. SyncData pushes quest entries, global variable values and equipment from currentSave
 * into the live scene objects.
 */
using UnityEngine;
using UnityEngine.Events;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;

public class ProfileData : MonoBehaviour {
	/// <summary>
	/// Static, so it survives scene loads within one run. While false, InitMapScene deletes the
	/// save file and quitting does not autosave. CheckProfile sets it true when it creates a
	/// profile with resetVars enabled.
	/// </summary>
	public static bool saveLoadON = false;
	public static ProfileData Instance;
	private ProfileEvents m_ProfileEvents;
	public GlobalVariables globalVars;
	public ProfileDataSer profileData;
	public SaveItem currentSave;
	private string pathData;
	/// <summary>
	/// Compared with the "VersionFile" PlayerPrefs key; any mismatch deletes the save file, so
	/// changing this string discards saves written under another value.
	/// </summary>
	string verFile = "0.1.1.2";

	// Only the Map scene holds a Player; elsewhere ProfileData just keeps the global variables.
	private void Awake() {
		if (FindObjectOfType<Player>() != null) InitMapScene();
	}

	private void InitMapScene() {
		Instance = this;
		Object.FindObjectOfType<CharacterContainer>().Init();
		Object.FindObjectOfType<ItemsContainer>().Init();
		Object.FindObjectOfType<GameDataContainer>().Init();
		Object.FindObjectOfType<RegionManager>().Init();
		Object.FindObjectOfType<AdventureUIManager>().Init();
		Object.FindObjectOfType<Player>().Init();
		Object.FindObjectOfType<StartData>().Init();
		m_ProfileEvents = Object.FindObjectOfType<ProfileEvents>();
		// Here pathData is the folder and ends with a slash. CheckProfile later appends the file
		// name, and DeleteProfile depends on the folder form, so both deletes must run before
		// CheckProfile.
		pathData = Application.persistentDataPath + "/Data/";
		
		// On a first run the key is missing and "0.0" is returned, so this branch runs: the delete
		// finds no file and the version is recorded.
		if (PlayerPrefs.GetString("VersionFile", "0.0") != verFile) {
			DeleteProfile();
			PlayerPrefs.SetString("VersionFile", verFile);
		}
		// With saveLoadON false the existing file is removed, so CheckProfile below goes on to
		// create a fresh profile.
		if (!saveLoadON) {
			DeleteProfile();
		}

		List<ItemBase> items = ItemsContainer.Instance.allItems;
		for (int i = 0; i < items.Count; i++) {
		}
		
		Object.FindObjectOfType<CharacterContainer>().InitDynamicData();
		CheckProfile();
		// CharInfoManager.Init comes after CheckProfile because it reads
		// ProfileData.Instance.currentSave through CharsInfoSer.SetData.
		Object.FindObjectOfType<CharInfoManager>().Init();
		Object.FindObjectOfType<UIGame>().Init();
	}

#region ProfileData
	private void CheckProfile() {
		if (!Directory.Exists(pathData)) {
			Directory.CreateDirectory(pathData);
		}
		// From here on pathData names the file itself, which LoadProfile and SavePlayer open
		// directly.
		pathData = Path.Combine(pathData, "Player.data");
		if (File.Exists(pathData)) {			
			LoadProfile();
		}
		else {
			// Only when a new profile is created with resetVars on and saveLoadON still false: all
			// global values are reset and saveLoadON turns true for the rest of the run.
			if (globalVars.resetVars && !saveLoadON) {
				saveLoadON = true;
				globalVars.SetDefault();
			}
			CreateProfile();
		}
	}

	/// <summary>
	/// Order: quest entries are added for any defined quest missing from the save, saved variable
	/// values are copied into the GlobalVariables asset, and then each saved character's equipment
	/// is pushed to its scene Character.
	/// </summary>
	public void SyncData() {
		currentSave.questData.SyncQuests();
		currentSave.globalVars.LoadVars();
		List<S_Character> chars = GetCharacters().listChars;
		for (int i = 0; i < chars.Count; i++) {
			SyncChar(chars[i]);
		}
	}

	public void SyncChar(string charTag) {
		SyncChar(GetCharacter(charTag));
	}

	/// <summary>
	/// Equipment lookups read currentSave.inventory. An unknown character only logs an error and
	/// leaves its fields untouched. Otherwise all three slots are cleared first, so a character
	/// with no equipped weapon ends with weaponGame null.
	/// </summary>
	public void SyncChar(S_Character sChar) {
		Character chr = null;
		S_Weapon s_Weapon = null;
		S_Device s_Device = null;
		S_Magic s_Magic = null;
		Weapon weapon = null;
		Device device = null;
		Magic magic = null;
		chr = CharacterContainer.Instance.GetCharacterByTag(sChar.tag);
		s_Weapon = sChar.GetWeapon();
		s_Device = sChar.GetDevice();
		s_Magic = sChar.GetMagic();
		if (chr == null) {
			Debug.LogError("SyncChar error, char not found[" + sChar.tag + "]");
			return;
		}
		chr.weaponGame = null;
		chr.deviceGame = null;
		chr.magicGame = null;
		if (s_Weapon != null) {
			weapon = ItemsContainer.Instance.GetWeapon(s_Weapon.tag);
			chr.weaponGame = weapon;
		}
		if (s_Device != null) {
			device = ItemsContainer.Instance.GetDevice(s_Device.tag);
			chr.deviceGame = device;
		}
		if (s_Magic != null) {
			magic = ItemsContainer.Instance.GetMagic(s_Magic.tag);
			chr.magicGame = magic;
		}
	}

	public void SetQuestState(string tag, QuestState state) {
		currentSave.questData.SetQuestState(tag, state);
	}

	public QuestState GetQuestState(string tag) {
		return currentSave.questData.GetQuestState(tag);
	}

	/// <summary>
	/// Only slots above 2 are rejected; the group array has three entries, indices 0 to 2. The
	/// default tag "- - -" is the empty marker Group starts with.
	/// </summary>
	public void ChangeGroup(int slot, string tag = "- - -") {
		if (slot > 2) {
			Debug.LogError("Index out of range[" + slot + "]");
			return;
		}
		currentSave.playerData.group.charsGroup[slot] = tag;
	}

	public bool CheckCharInGroup(string tag) {
		return currentSave.playerData.CheckInGroup(tag);
	}

	/// <summary>
	/// Money floors at zero; example: 30 plus -50 gives -20, stored as 0.
	/// </summary>
	public void UpdateMoney(int count) {
		currentSave.money += count;
		if (currentSave.money < 0) currentSave.money = 0;
	}

	/// <summary>
	/// Energy is kept in 0–10; example: 8 plus 5 gives 13, stored as 10.
	/// </summary>
	public void UpdateEnegry(int count) {
		currentSave.energy += count;
		if (currentSave.energy < 0) currentSave.energy = 0;
		if (currentSave.energy > 10) currentSave.energy = 10;
	}

	/// <summary>
	/// Clamped to 0–999, then the UI refreshes, so UIGame.Instance must already exist.
	/// </summary>
	public void UpdateCorruption(float value) {
		currentSave.corruption += value;
		currentSave.corruption = Mathf.Clamp(currentSave.corruption, 0, 999);
		UIGame.Instance.UpdateInfo();
	}

	public Characters GetCharacters() {
		return currentSave.characters;
	}

	public S_Character GetCharacter(string tag) {
		return currentSave.characters.GetChar(tag);
	}

	/// <summary>
	/// GetChar returns null for an unknown tag, which is then dereferenced; the three equipment
	/// getters need a valid character tag.
	/// </summary>
	public S_Weapon GetWeaponChar(string charTag) {
		return currentSave.characters.GetChar(charTag).GetWeapon();
	}

	public S_Device GetDeviceChar(string charTag) {
		return currentSave.characters.GetChar(charTag).GetDevice();
	}

	public S_Magic GetMagicChar(string charTag) {
		return currentSave.characters.GetChar(charTag).GetMagic();
	}

	public Inventory GetInventory() {
		return currentSave.inventory;
	}

	/// <summary>
	/// Changes the live GlobalVariables asset, not currentSave; the value reaches a save only when
	/// UpdateSaveData calls SaveVars. An unknown name makes GetVar return null before SetValue.
	/// </summary>
	public void ChangeGlobalVar(string varName, object value) {
		globalVars.vars.GetVar(varName).SetValue(value);
	}

	/// <summary>
	/// Builds the file path from the folder form of pathData, so this works only before
	/// CheckProfile rewrites pathData.
	/// </summary>
	private void DeleteProfile() {
		if (Directory.Exists(pathData) && File.Exists(pathData + "Player.data")) {
			File.Delete(pathData + "Player.data");
			Debug.Log("Deleted | " + pathData + "Player.data");
		}
	}

	/// <summary>
	/// A new ProfileDataSer holds a SaveData whose autoSave is null and whose five slots are null,
	/// so the branch below always fills the slots with empty SaveItems.
	/// </summary>
	private void CreateProfile() {
		m_ProfileEvents.BeforeProfileCreateEv.Invoke();
		profileData = new ProfileDataSer();
		if (profileData.saveData == null) {
			profileData.saveData = new SaveData();
		}
		if (profileData.saveData.autoSave == null) {
			profileData.saveData.autoSave = new SaveItem();
			for (int i = 0; i < profileData.saveData.saveItems.Length; i++) {
				profileData.saveData.saveItems[i] = new SaveItem();
			}
		}
		// The placeholder autosave is replaced by one stamped with the current region, time,
		// global variables and player transform.
		profileData.saveData.autoSave = GetNewSave();
		SaveItem saveAuto = profileData.saveData.autoSave;
		// Copies at most the first three StartData characters into the group; with fewer, the
		// remaining slots keep "- - -".
		int index = 0;
		for (int i = 0; i < StartData.Instance.chars.Length; i++) {
			saveAuto.playerData.group.charsGroup[index] = StartData.Instance.chars[i].charTag;
			index++;
			if (index >= 3) break;
		}
		saveAuto.money = StartData.Instance.startMoney;
		// Starts at the same maximum of 10 that UpdateEnegry enforces.
		saveAuto.energy = 10;
		// currentSave is the autosave object itself here, not a clone, until LoadData or quitting
		// replaces it.
		currentSave = saveAuto;
		currentSave.characters.InitForNewProfile();
		currentSave.inventory.InitForNewProfile();
		currentSave.traders.InitForNewProfile(FindObjectsOfType<Trader>());
		SyncData();
		m_ProfileEvents.ProfileCreateEv.Invoke();
		// Writes at once so the next start finds a file and loads it.
		SavePlayer();
	}

	private void LoadProfile() {
		m_ProfileEvents.BeforeLoadProfileEv.Invoke();
		// A deserialize failure is only logged; LoadData, the settings update and the load event
		// are then skipped, and the file is closed in both cases.
		FileStream file = new FileStream(pathData, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
		try {
			BinaryFormatter bf = new BinaryFormatter();
			profileData = (ProfileDataSer)bf.Deserialize(file);
			// A negative slot makes LoadData use autoSave.
			LoadData(-1);
			profileData.settings.UpdateSettings();
			m_ProfileEvents.LoadProfileEv.Invoke();
		} catch (Exception ex) {
			Debug.LogException(ex);
		} finally {
			file.Close();
		}
	}

	public void SavePlayer() {
		try {
			m_ProfileEvents.BeforeSaveProfileEv.Invoke();
			// FileMode.Create truncates any existing file, so the whole profile is rewritten each
			// time; errors are logged, not rethrown.
			FileStream file = new FileStream(pathData, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(file, profileData);
			file.Close();
			Debug.Log("SaveData | " + pathData);
			m_ProfileEvents.SaveProfileEv.Invoke();
		} catch (Exception ex) {
			Debug.LogError(ex);
		}
	}

	/// <summary>
	/// Valid slots are 0–4, the size of saveItems. The position and variables are refreshed first,
	/// and a clone is stored so later play does not change the slot.
	/// </summary>
	public void SaveData(int slot) {
		UpdateSaveData(ref currentSave);
		profileData.saveData.saveItems[slot] = Utils.DeepClone<SaveItem>(currentSave);
		SavePlayer();
		m_ProfileEvents.SaveSlot.Invoke();
	}

	public void LoadData(int slot) {
		// Movement is stopped before the player is moved to the saved position.
		Player.Instance.adventureData.CallStopMove();
		SaveItem saveItem = null;
		if (slot >= 0) {
			saveItem = profileData.saveData.saveItems[slot];
		}
		else {
			saveItem = profileData.saveData.autoSave;
		}
		// Cloned, so play changes currentSave and never the stored slot until it is saved again. A
		// slot never saved holds an empty SaveItem from CreateProfile.
		currentSave = Utils.DeepClone<SaveItem>(saveItem);
		Transform player = Player.Instance.transform;
		player.position = currentSave.playerData.playerPos.Get();
		player.eulerAngles = currentSave.playerData.playerRot.Get();
		// During the first load from LoadProfile, CharInfoManager.Init has not run yet, so this is
		// skipped and Init performs the same sync afterwards.
		if (CharInfoManager.Instance) CharInfoManager.Instance.SyncSerData(true);
		SyncData();
		currentSave.traders.Init(FindObjectsOfType<Trader>());
		m_ProfileEvents.LoadSlot.Invoke();
	}

	public SaveItem GetNewSave() {
		SaveItem item = new SaveItem();
		UpdateSaveData(ref item);
		return item;
	}

	/// <summary>
	/// Records the region, the local time as text, a snapshot of the global variables and the
	/// player's position and rotation; gameType is set empty.
	/// </summary>
	public void UpdateSaveData(ref SaveItem saveItem) {
		saveItem.regionName = Player.Instance.adventureData.currentRegion;
		saveItem.date = DateTime.Now.ToString();
		saveItem.gameType = "";
		saveItem.globalVars.SaveVars();
		Transform player = Player.Instance.transform;
		saveItem.playerData.playerPos.Set(player.position);
		saveItem.playerData.playerRot.Set(player.eulerAngles);
	}

	/// <summary>
	/// Quitting writes an autosave only when saveLoadON is true.
	/// </summary>
	private void OnApplicationQuit() {
		if (saveLoadON) {
			UpdateSaveData(ref currentSave);
			profileData.saveData.autoSave = Utils.DeepClone<SaveItem>(currentSave);
			SavePlayer();
		}
	}
#endregion
}

/// <summary>
/// Root object written to and read from Player.data.
/// </summary>
[Serializable]
public class ProfileDataSer {
	public SaveData saveData = new SaveData();
	public Settings settings = new Settings();
}

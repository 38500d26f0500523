/*
 * Manages the crew screen: a roster of UltimateCharSlot buttons built from the player's character
 * slots, and three team slots kept in step with the team tags stored in SaveLoad. Team changes go
 * through ComplexUpdate, which writes the slots to tags and saves, rebuilds the roster, puts
 * characters back into the team slots by tag, and refreshes the slots and the grind zone icon. The
 * static Instance is set in Awake and is used by AddTeamCharacter itself. Several methods index
 * in_team_slots 0 to 2 directly, so the list must hold at least three slots, each with a
 * linkedUCS.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Fungus;


public class RinTeamManager : MonoBehaviour
{
    public GameObject CrewSetupNew;
    public List<InTeamSlot> in_team_slots = new List<InTeamSlot>();
    public List<Character> charAvailable = new List<Character>();
    public List<Character> inTeam = new List<Character>();
    public UltimateCharSlot UltimateCharSlotPrefab;
    /// <summary>
    /// Slots spawned under roster_panel; ClearSlotList destroys them and empties this list before
    /// each rebuild.
    /// </summary>
    public List<UltimateCharSlot> RosterCreatedSlots;
    public Transform roster_panel;
    public Text charCount;
    public CharacterInfo infoWin;
    public List<int> SkillOpenAtRelation = new List<int>();
    public YNWinRin fire_win;
    public Camera CharCam;
    public Text WeaponName;
    public Text DevMagName;
    public Image WeaponIcon;
    public Image DevMagIcon;
    public Button BackButton;

    public GrindZone theGZ;
    //Singleton
    public static RinTeamManager Instance;

    /// <summary>
    /// Spawns one roster slot for a character, marks it as not a team slot and records it in
    /// RosterCreatedSlots so the next rebuild can destroy it.
    /// </summary>
    void CreateUCS(Character theChar) {
        UltimateCharSlot theUCS = Instantiate(UltimateCharSlotPrefab, roster_panel);
        RosterCreatedSlots.Add(theUCS);
        theUCS.IsInTeamSlot = false;
        theUCS.innerChar = theChar;
        theUCS.UpdateChar();
     
    }
    void ClearSlotList() {
        foreach (UltimateCharSlot worker in RosterCreatedSlots)
        {
            // Entries may already be destroyed, so those are skipped; the list is cleared
            // afterwards either way.
            if (worker!=null)
            {
                Destroy(worker.gameObject);
            }
        }
        RosterCreatedSlots.Clear();
    }
    /// <summary>
    /// charAvailable is refreshed first, then every spawned slot is replaced with one per available
    /// character.
    /// </summary>
    void MakeUCSList() {
        ListAvailableChars();
        ClearSlotList();
        foreach (Character theChar in charAvailable)
        {
            CreateUCS(theChar);
        }
    }

    /// <summary>
    /// Empties every team slot and saves after each one. Because SaveData writes an empty tag for
    /// an empty slot, the stored tags all end up empty.
    /// </summary>
    public void ClearTheTeam() {
        foreach (InTeamSlot worker in in_team_slots)
        {
            worker.linkedUCS.innerChar =null;
            worker.linkedUCS.UpdateChar();
            SaveTeamData();
        }
    }

    void UpdateInTeam() {
        foreach (InTeamSlot worker in in_team_slots)
        {
            worker.linkedUCS.UpdateChar();
        }
        UpdateInTeamStatus();
    }
    /// <summary>
    /// True unless all three slots hold a character; only slots 0 to 2 are checked.
    /// </summary>
    public bool TeamHasFreePlace() {
        if (in_team_slots[0].linkedUCS.innerChar!=null&&in_team_slots[1].linkedUCS.innerChar!=null&&in_team_slots[2].linkedUCS.innerChar!=null)
        {
            return false;
        }
        else {
            return true;
        }
    }
    /// <summary>
    /// Returns the first slot in list order with no character, or null when the team is full.
    /// </summary>
    public InTeamSlot FindFreeTeamSlot() {
        if (TeamHasFreePlace())
        {
            foreach (InTeamSlot worker in in_team_slots)
            {
                if (worker.linkedUCS.innerChar==null)
                {
                    return worker;
                }
            }
            return null;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// On a full team an error message is posted instead. ComplexUpdate runs in both cases, so the
    /// tags are saved and the team is rebuilt from the roster.
    /// </summary>
    public void AddTeamCharacter(Character theChar) {
        InTeamSlot theSlot = Instance.FindFreeTeamSlot();
        if (theSlot != null)
        {
            theSlot.linkedUCS.innerChar = theChar;
            theSlot.linkedUCS.UpdateChar();
            theSlot.gameObject.SetActive(true);
        }
        else {
            WorldManager.Instance.WorldMessageAny("No free space in the team.", MessageTypeWin.ERROR);
        }
        ComplexUpdate();
    }
    public void UpdateInTeamStatus()
    {
        foreach (UltimateCharSlot worker in RosterCreatedSlots)
        {
            worker.StatusUpdate();
        }
    }
    //This reached from a slot button, so passes the slot itself :)
    public void RemoveTeamChar(InTeamSlot tSlot)
    {
        tSlot.linkedUCS.innerChar = null;
        ComplexUpdate();
    }
    /// <summary>
    /// True when at least one of the three slots holds a character.
    /// </summary>
    public bool CheckTeamOk()
    {
        if (in_team_slots[0].linkedUCS.innerChar != null||
           in_team_slots[1].linkedUCS.innerChar != null||
           in_team_slots[2].linkedUCS.innerChar != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Copies each player character slot with a non-empty name into charAvailable and shows the
    /// count against a fixed 30, e.g. 12 named slots show "12/30".
    /// </summary>
    public void ListAvailableChars()
    {
        charAvailable.Clear();
        int charsNow = 0;
        foreach(Character charslot in eMachine.Instance.charSlots_Player)
        {
            if (charslot.name!=string.Empty)
            {
                charAvailable.Add(charslot);
                charsNow++;
            }
        }
        charCount.text = charsNow + "/30";
    }
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Counts filled slots across the whole list, not only the first three.
    /// </summary>
    public int CountInTeam() {
        int inTeamCount = 0;
        foreach (InTeamSlot worker in in_team_slots)
        {
            if (worker.linkedUCS.innerChar!=null)
            {
                inTeamCount += 1;
            }
        }
        return inTeamCount;
    }
    /// <summary>
    /// Restores the team from the stored tags without saving or rebuilding the roster, so it
    /// matches against whatever RosterCreatedSlots already holds.
    /// </summary>
    public void LoadForBattles() {
        SetTeamByTag();
        UpdateInTeam();
    }
    public void LoadMe() {
        UltimateMenuController.Instance.ClosePanels();
        UltimateMenuController.Instance.CrewMenu.SetActive(true);
        ComplexUpdate();
    }
    /// <summary>
    /// Order matters. Slot contents are saved as tags, then the roster is rebuilt from the player
    /// slots, then the team is matched back by tag. A character no longer in the roster falls out
    /// of the team.
    /// After a load (fromSave) the game is saved instead, so the team is matched by the loaded tags.
    /// </summary>
    public void ComplexUpdate(bool fromSave = false) {
        if (fromSave) SaveLoad.Instance.Save(); else Instance.SaveTeamData();
        MakeUCSList();
        SetTeamByTag();
        UpdateInTeam();
        // The grind zone is reached through KOI.Instance here, not through the theGZ field.
        KOI.Instance.gZone.GrindIconUpdate();
    }
    /// <summary>
    /// Empties the three slots, then fills each slot whose stored tag equals a roster character's
    /// charTag. If two roster characters share a tag, the later one wins, and a tag that matches
    /// none leaves its slot empty.
    /// </summary>
    void SetTeamByTag() {
        in_team_slots[0].linkedUCS.innerChar = null;
        in_team_slots[1].linkedUCS.innerChar = null;
        in_team_slots[2].linkedUCS.innerChar = null;
        foreach (UltimateCharSlot worker in RosterCreatedSlots)
        {
            if (worker.innerChar.charTag == SaveLoad.inTeam1)
            {
                in_team_slots[0].linkedUCS.innerChar = worker.innerChar;
            }
            if (worker.innerChar.charTag == SaveLoad.inTeam2)
            {
                in_team_slots[1].linkedUCS.innerChar = worker.innerChar;
            }
            if (worker.innerChar.charTag == SaveLoad.inTeam3)
            {
                in_team_slots[2].linkedUCS.innerChar = worker.innerChar;
            }
        }
    }
    /// <summary>
    /// Writes each slot's character tag into SaveLoad.inTeam1 to inTeam3. A downed character is not
    /// stored and is also removed from its slot; an empty slot stores an empty tag.
    /// </summary>
    void SaveData() {
        if (in_team_slots[0].linkedUCS.innerChar != null)
        {
            if (!in_team_slots[0].linkedUCS.innerChar.isDown)
            {
                SaveLoad.inTeam1 = in_team_slots[0].linkedUCS.innerChar.charTag;
            }
            else {
                SaveLoad.inTeam1 = string.Empty;
                in_team_slots[0].linkedUCS.innerChar = null;
            }
        }
        else {
            SaveLoad.inTeam1 = string.Empty;
        }
        if (in_team_slots[1].linkedUCS.innerChar != null)
        {
            if (!in_team_slots[1].linkedUCS.innerChar.isDown)
            {
                SaveLoad.inTeam2 = in_team_slots[1].linkedUCS.innerChar.charTag;
            }
            else {
                SaveLoad.inTeam2 = string.Empty;
                in_team_slots[1].linkedUCS.innerChar = null;
            }
        }
        else {
            SaveLoad.inTeam2 = string.Empty;
        }
        if (in_team_slots[2].linkedUCS.innerChar != null)
        {
            if (!in_team_slots[2].linkedUCS.innerChar.isDown)
            {
                SaveLoad.inTeam3 = in_team_slots[2].linkedUCS.innerChar.charTag;
            }
            else {
                SaveLoad.inTeam3 = string.Empty;
                in_team_slots[2].linkedUCS.innerChar = null;
            }
        }
        else {
            SaveLoad.inTeam3 = string.Empty;
        }
    }
    /// <summary>
    /// SaveData runs first so the tags are current when SaveLoad saves.
    /// </summary>
    public void SaveTeamData() {
        SaveData();
        SaveLoad.Instance.Save();
    }
}

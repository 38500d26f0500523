/*
 * Drives grind-zone mode. It instantiates the chosen zone prefab under gZoneRoot, restores each
 * sector's completed-event count from SaveLoad.Missions, fills the team slots and enables the
 * Grind button only when someone can fight. StartGrindSector checks energy and a selected sector,
 * lets that sector choose a scene or battle, and starts the world transition. GrindSceneActivated
 * then spends one energy and does one of three things: runs the chosen scene, builds a randomized
 * copy of the chosen enemy group and starts that battle, or just advances the sector. Progress
 * goes back into SaveLoad through UpdateZone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GrindZone : MonoBehaviour
{
    public Button backButton;
    public Text missionCaption;
    public Text missionDesc;
    public Text stageDesc;
    public Text stageNum;
    public SceneEvent currentScene;

    public HeroesContainer currentEvent;
    public HeroesContainer modEvent;

    /// <summary>
    /// Found by object name in Awake; used only by StartAnyBattle.
    /// </summary>
    BattleManager battler;
    public bool nowGrining = false;
    public eMachine EMCH;

    public Text enText;

    public Button GrindButton;
    
    public RinTownBase RinBase;
    public RinTeamManager RinTeam;
    public RinInvManager RinInv;
    public Weapon defaultWeapon;
    public List<GrindTeamSlot> CurrentTeam = new List<GrindTeamSlot>();
    public GameObject OneCharWarning;

    public HeroesContainer firstBattle;

    public BattleTransition bTrans;

    public GrindSector gSector;

    public GameObject empty_team_slot;
    
    public NewGrindUI gZoneUi;
    public List<GrindZoneManager> gZoneList = new List<GrindZoneManager>();
    public GrindZoneManager gZoneManager;
    public Transform gZoneRoot;
    public int CurrentGzoneID = 0;
    public GameObject createdGZone;

    /// <summary>
    /// Set by CheckWaring: true when any of the three team tags is non-empty, even if those
    /// characters are down.
    /// </summary>
    public static bool TeamCanAct;

    private void Start()
    {
        WorldManager.Instance.CurrentGrindZone = KOI.Instance.gZone;
    }

    public GameObject SectorSelectorPrefab;
    private GameObject CreatedSectorSelector;

    public void SetSelectorToTarget(GrindSector NewPosition)
    {
        if (CreatedSectorSelector != null)
        {
            Destroy(CreatedSectorSelector);
        }
        // Parented to the sector so it moves with it; the previous marker is destroyed, so only
        // one exists at a time.
        CreatedSectorSelector = Instantiate(SectorSelectorPrefab, NewPosition.transform);
        CreatedSectorSelector.transform.position = NewPosition.transform.position;
    }

    public void GrindIconUpdate()
    {
        // Counts team members who are present and not down; it decides whether the Grind button is
        // enabled.
        int canFight = 0;

        foreach (var tS in CurrentTeam)
        {
            tS.charIcon.sprite = null;
        }
        // Rebuilt from scratch so only members who are not down end up in the team list.
        RinTeam.inTeam.Clear();
        
        // CurrentTeam must hold at least three slots, one per saved team tag. Example: tag 1 down,
        // tag 2 empty, tag 3 healthy gives canFight 1, so the button stays enabled.
        if (SaveLoad.inTeam1 != string.Empty)
        {
            Character ini_char = eMachine.Instance.GetCharByTag(SaveLoad.inTeam1);
            if (!ini_char.isDown)
            {
                CurrentTeam[0].SetSlot(ini_char);
                RinTeam.inTeam.Add(ini_char);
                canFight++;
            }
            else CurrentTeam[0].ClearSlot();
        }
        else
        {
            CurrentTeam[0].ClearSlot();
        }
        if (SaveLoad.inTeam2 != string.Empty)
        {
            Character ini_char = eMachine.Instance.GetCharByTag(SaveLoad.inTeam2);
            if (!ini_char.isDown)
            {
                CurrentTeam[1].SetSlot(ini_char);
                RinTeam.inTeam.Add(ini_char);
                canFight++;
            }
            else CurrentTeam[1].ClearSlot();
        }
        else
        {
            CurrentTeam[1].ClearSlot();
        }
        if (SaveLoad.inTeam3 != string.Empty)
        {
            Character ini_char = eMachine.Instance.GetCharByTag(SaveLoad.inTeam3);
            if (!ini_char.isDown)
            {
                CurrentTeam[2].SetSlot(ini_char);
                RinTeam.inTeam.Add(ini_char);
                canFight++;
            }
            else CurrentTeam[2].ClearSlot();
        }
        else
        {
            CurrentTeam[2].ClearSlot();
        }

        if (canFight <= 0)
        {
            empty_team_slot.SetActive(true);
            GrindButton.interactable = false;
        }
        else
        {
            empty_team_slot.SetActive(false);
            GrindButton.interactable = true;
        }
    }

    public void ChangeGrindZone()
    {
        if (KOI.Instance.gZone.createdGZone != null)
        {
            Destroy(KOI.Instance.gZone.createdGZone.gameObject);
        }
        // Clearing the reference makes GrindLoad instantiate a fresh zone from
        // gZoneList[CurrentGzoneID].
        createdGZone = null;
        GrindLoad();
    }

    public void LaunchChangeGrindZone(int NewGrindZoneId)
    {
        CurrentGzoneID = NewGrindZoneId;
        ChangeGrindZone();
    }

    public void GrindLoad(GrindZoneManager NewGrindZone)
    {
        WorldManager.currentGameMode = GameMode.GRIND_ZONE;
        gameObject.SetActive(true);
        gZoneUi.gameObject.SetActive(true);
        gZoneRoot.gameObject.SetActive(true);
        GrindIconUpdate();

        // An existing zone instance is reused as it is; only a newly created one gets the stage
        // window hidden.
        if (createdGZone == null)
        {
            createdGZone = Instantiate(NewGrindZone.gameObject, gZoneRoot);
            gZoneUi.stageWin.SetActive(false);
        }
        gZoneManager = createdGZone.GetComponent<GrindZoneManager>();
        // Must run before CheckAndHighlight, since neighbour opening and sector animations depend
        // on completedEvents.
        LoadGrindData(gZoneManager);
        gZoneManager.CheckAndHighlight();
        if (gZoneManager.music != null)
        {
            MusicController.Instance.PlayMeThatSong(gZoneManager.music);
        }

        CheckWaring();
        if (gZoneManager.currentGrindSector != null)
        {
            gZoneManager.currentGrindSector.SetThisActive();
        }
    }

    public void GrindLoad()
    {
        // CurrentGzoneID must be a valid index into gZoneList.
        GrindLoad(gZoneList[CurrentGzoneID]);
    }

    public void LoadGrindData(GrindZoneManager ZoneToLoad)
    {
        foreach (sNumList iMission in SaveLoad.Instance.Missions)
        {
            if (iMission.sNumListName == ZoneToLoad.gZoneName)
            {
                foreach (GrindSector sector in ZoneToLoad.sectorList)
                {
                    foreach (sNum iNum in iMission.sNumItems)
                    {
                        // Sectors are matched by GameObject name. A sector with no saved entry
                        // keeps its current count, and if several entries match, the last one
                        // wins.
                        if (sector.name == iNum.sNumID)
                        {
                            sector.completedEvents = iNum.sNumAmount;
                        }
                    }
                }
            }   
        }
    }

    public void SaveGrindData()
    {
        // Nothing is saved while no zone is loaded.
        if (KOI.Instance.gZone.createdGZone == null) return;
        if (KOI.Instance.gZone.createdGZone.GetComponent<GrindZoneManager>() == null) return;
        sNumList SaveMission = null;
        foreach (sNumList iMission in SaveLoad.Instance.Missions)
        {
            if (iMission.sNumListName == gZoneManager.gZoneName)
            {
                SaveMission = iMission;
                // Every mission with this zone name is cleared, and the last match is the one
                // refilled below.
                SaveMission.sNumItems.Clear();
            }
        }

        // The first save of a zone adds a new mission entry for it.
        if (SaveMission == null)
        {
            SaveMission = new sNumList();
            SaveMission.sNumListName = gZoneManager.gZoneName;
            SaveLoad.Instance.Missions.Add(SaveMission);
            SaveMission.sNumItems = new List<sNum>();
        }
        if (SaveMission == null) return;
        
        SaveMission.sNumItems.Clear();
        foreach (GrindSector sector in gZoneManager.sectorList)
        {
            if (sector != null)
            {
                sNum NewNum = new sNum();
                // Keyed by GameObject name, the same key LoadGrindData matches on.
                NewNum.sNumID = sector.name;
                NewNum.sNumAmount = sector.completedEvents;
                SaveMission.sNumItems.Add(NewNum);
            }
        }
    }

    public void CheckWaring()
    {
        // Checks only whether tags are set, not whether those characters are down, unlike
        // GrindIconUpdate.
        if (SaveLoad.inTeam1 == string.Empty &&
            SaveLoad.inTeam2 == string.Empty &&
            SaveLoad.inTeam3 == string.Empty)
        {
            TeamCanAct = false;
        }
        else
        {
            TeamCanAct = true;
        }
    }

    public void CloseGrind()
    {
        gZoneUi.gameObject.SetActive(false);
        gZoneRoot.gameObject.SetActive(false);
        nowGrining = false;
        gameObject.SetActive(false);
        NewPrivateRoom.EnterTheRoom();
    }

    public void GoToTown()
    {
        RinTownBase.GuiSelectionAvailabe = true;
        gameObject.SetActive(false);
        RinBase.townMenu.SetActive(true);
    }
    
    public void UpdateZone()
    {
        // Updates the in-memory mission data first, so Save writes the current progress.
        SaveGrindData();
        SaveLoad.Instance.Save();
    }

    private void Awake()
    {
        // Requires an object named BattleManager with that component in the scene when this wakes.
        battler = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        EMCH = eMachine.Instance;
    }

    public void StartGrindSector()
    {
        // Energy is only checked here; it is spent in GrindSceneActivated.
        if (SaveLoad.Energy <= 0)
        {
            WorldManager.Instance.WorldMessageAny("You are too tired. You need to sleep.", MessageTypeWin.ERROR);
            return;
        }

        if (KOI.Instance.gZone.gSector == null)
        {
            WorldManager.Instance.WorldMessageAny("No sector selected.", MessageTypeWin.ERROR);
            return;
        }

        // The enemy clone and scene object from the previous run are destroyed before a new pick
        // is made.
        if (modEvent != null) Destroy(modEvent.gameObject);
        if (WorldManager.Instance.currentScene != null) Destroy(WorldManager.Instance.currentScene.gameObject);
        // Reset so ChooseYourEnemy's fallback to TIME_PASS sees only picks made in this run.
        currentEvent = null;
        currentScene = null;

        KOI.Instance.gZone.gSector.ChooseYourEnemy();
        // Makes the world transition come back to grind-zone mode afterwards.
        WorldManager.Instance.ReturnTo = GameMode.GRIND_ZONE;
        WorldManager.Instance.WorldTransition.StartLoading();
    }

    void HideGrindToAct()
    {
        gZoneRoot.gameObject.SetActive(false);
        nowGrining = true;
    }

    public void GrindSceneActivated()
    {
        // One energy per activation, including when nothing was found.
        SaveLoad.Energy--;

        if (currentScene != null)
        {
            eConditions cAc = currentScene.GetComponent<eConditions>();
            HideGrindToAct();
            RecountEventSectorScene();
        }
        else if (currentEvent != null)
        {
            eConditions cAc = currentEvent.GetComponent<eConditions>();
            HideGrindToAct();
            // Must come before StartAnyBattle, which hands modEvent to the battle manager.
            RecountEventSectorBattle();
            StartAnyBattle();
            
        }
        else
        {
            Debug.Log("You didn't find anything...");
            if (gSector != null)
            {
                // An empty run still counts as a completed event in the sector and is saved
                // through ProgressNext.
                gSector.ProgressNext();
            }
        }

        gameObject.SetActive(false);
        
        KOI.Instance.gZone.gZoneUi.loadingText.SetActive(false);
        KOI.Instance.gZone.gZoneUi.gameObject.SetActive(false);
    }

    public void StartFirstBattle()
    {
    }

    Weapon ReEquip2(theStat checker)
    {
        switch (checker)
        {
            case theStat.STR:
                // Random.Range over ints excludes the max, so the index always falls within the
                // list.
                if (gSector.STR_weapons.Count > 0) return gSector.STR_weapons[UnityEngine.Random.Range(0, gSector.STR_weapons.Count)];
                break;
            case theStat.DEX:
                if (gSector.DEX_weapons.Count > 0) return gSector.DEX_weapons[UnityEngine.Random.Range(0, gSector.DEX_weapons.Count)];
                break;
            case theStat.PER:
                if (gSector.PER_weapons.Count > 0) return gSector.PER_weapons[UnityEngine.Random.Range(0, gSector.PER_weapons.Count)];
                break;
            case theStat.MND:
                if (gSector.MND_weapons.Count > 0) return gSector.MND_weapons[UnityEngine.Random.Range(0, gSector.MND_weapons.Count)];
                break;
        }
        // Reached for an empty list or any stat not listed.
        return defaultWeapon;
    }

    public void RecountEventSectorScene()
    {
        currentScene.CreateThisEvent();
    }

    public void RecountEventSectorBattle()
    {
        // Works on a clone so the sector's template group stays unchanged; the clone is destroyed
        // at the next StartGrindSector.
        modEvent = Instantiate(currentEvent);
        foreach (HeroContainer iCont in modEvent.heroes)
        {
            // Each hero is regenerated from the template at the same index in the original group,
            // scaled by the sector's stars.
            iCont.character = eGenerator.Instance.GenNewChar(currentEvent.heroes[modEvent.heroes.IndexOf(iCont)].character, gSector.stars);
            iCont.character.weaponGame = iCont.character.weapon = ReEquip2(iCont.character.cStat);
            // Magtech
            int roll = UnityEngine.Random.Range(1, 100);
            // The roll is 1..99 and hits on roll <= r_magtech_chance, so a chance of 30 hits on 30
            // of 99 values. Mages then get magic and others a device, but only if the sector's
            // list is non-empty.
            if (roll <= currentEvent.r_magtech_chance)
            {
                if (iCont.character.isMage && gSector.MagList.Count > 0)
                {
                    iCont.character.magicGame = iCont.character.magic = gSector.MagList[UnityEngine.Random.Range(0, gSector.MagList.Count)];
                }
                else if (!iCont.character.isMage && gSector.DevList.Count > 0)
                {
                    iCont.character.deviceGame = iCont.character.device = gSector.DevList[UnityEngine.Random.Range(0, gSector.DevList.Count)];
                }
            }

            // Each hero gets its own bonus, added equally to four combat stats; rank_min 1 and
            // rank_max 3 yield 1 or 2.
            int AddRank = UnityEngine.Random.Range(gSector.rank_min, gSector.rank_max);
            iCont.character.damage += AddRank;
            iCont.character.eva += AddRank;
            iCont.character.luck += AddRank;
            iCont.character.acc += AddRank;
        }
    }

    public void StartAnyBattle()
    {
        // Requires RecountEventSectorBattle to have built modEvent.
        battler.CreateEventBattle(modEvent);
    }
}

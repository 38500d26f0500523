/*
 * Represents one sector of a grind-zone map. It counts the events completed there, opens its
 * neighbours once enough are done, and plays the Show, Opened or Hidden animation to match.
 * ChooseYourEnemy picks the scene or battle for a run here, and writes that choice and the next
 * game mode into KOI.Instance.gZone and WorldManager. GrindZone reads the weapon, magic and device
 * pools, stars and rank range when it builds enemies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GrindSector : MonoBehaviour
{
    public string sectorName;
    public Animator anim;
    /// <summary>
    /// Opened by CheckNeighbor once this sector's completedEvents reaches EventsToComplete.
    /// </summary>
    public List<GrindSector> Neighbors = new List<GrindSector>();
    public List<HeroesContainer> eCont = new List<HeroesContainer>();
    public List<SceneEvent> eEvents = new List<SceneEvent>();

    public Grind_Icon AttachedEvent;

    public bool nowOpened = false;
    public int completedEvents = 0;
    /// <summary>
    /// With zero, CheckNeighbor opens the neighbours on its first call.
    /// </summary>
    public int EventsToComplete = 0;

    public int stars = 1;
    public int rank_min = 1;
    /// <summary>
    /// Used as Random.Range(rank_min, rank_max) over ints, so the max is excluded: 1 and 3 give a
    /// bonus of 1 or 2, and equal values always give rank_min.
    /// </summary>
    public int rank_max = 1;

    public GameObject HiddenObject;

    public List<Weapon> STR_weapons;
    public List<Weapon> DEX_weapons;
    public List<Weapon> PER_weapons;
    public List<Weapon> MND_weapons;
    public List<Magic> MagList;
    public List<Device> DevList;

    

    public GameObject SectorBattleStage;

    /// <summary>
    /// Reused buffer of candidate events, cleared at the start of each ChooseYourEnemy call.
    /// </summary>
    List<eConditions> eAll = new List<eConditions>();

    

    public void SetSectorStage()
    {
        if (SectorBattleStage != null)
        {
            // Without a stage prefab here, the stage set before stays in BattleManager.
            MonoSingleton<BattleManager>.Inst.locationPrefab = SectorBattleStage;
        }
    }

    void Start()
    {
        // Overwrites any Animator assigned in the inspector with the one on this object.
        anim = GetComponent<Animator>();
        UpdateSector();
    }

    public void CheckNeighbor()
    {
        // Only opens neighbours and never closes them; GrindZoneManager.CheckAndHighlight runs
        // this for every sector.
        if (completedEvents >= EventsToComplete)
        {
            foreach (GrindSector neighbor in Neighbors)
            {
                neighbor.nowOpened = true;
            }
        }
    }

    /// <summary>
    /// Every event whose conditions pass gets its own roll; a hit sets NextTo to BATTLE, and a later
    /// hit replaces an earlier one, so a battle, listed after the scenes, wins over a scene.
    /// </summary>
    public void ChooseYourEnemy()
    {
        int rollR = 0;
        eAll.Clear();
        foreach (SceneEvent eE in eEvents)
        {
            eConditions cEventS = eE.GetComponent<eConditions>();
            if (cEventS.CheckThisEvent())
            {
                eAll.Add(cEventS);
            }
        }

        foreach (HeroesContainer eH in eCont)
        {
            eConditions cEventH = eH.GetComponent<eConditions>();
            if (cEventH.CheckThisEvent())
            {
                eAll.Add(cEventH);
            }
        }

        foreach (eConditions cEvent in eAll)
        {
            // Integer Range excludes the max, so the roll is 1..99; an event_chance of 50 hits on
            // 1..49.
            rollR = UnityEngine.Random.Range(1, 100);
            if (rollR < cEvent.event_chance)
            {
                if (cEvent.GetComponent<SceneEvent>() != null)
                {
                    KOI.Instance.gZone.currentScene = cEvent.GetComponent<SceneEvent>();
                    WorldManager.Instance.NextTo = GameMode.BATTLE;
                }
                else
                {
                    KOI.Instance.gZone.currentEvent = cEvent.GetComponent<HeroesContainer>();
                    KOI.Instance.gZone.currentScene = null;
                    WorldManager.Instance.NextTo = GameMode.BATTLE;
                }
            }
        }

        // StartGrindSector clears both fields before calling this, so null here means no roll hit
        // and the run only passes time.
        if (KOI.Instance.gZone.currentScene == null &&
            KOI.Instance.gZone.currentEvent == null)
        {
            WorldManager.Instance.NextTo = GameMode.TIME_PASS;
        }
    }

    public void UpdateSector()
    {
        if (AttachedEvent != null) AttachedEvent.IconUpdate();
        // Without an Animator the progress UI is not refreshed either, though the icon above
        // already was.
        if (anim == null) return;
        if (completedEvents == 0 && nowOpened)
        {
            anim.Play("Show");
        }
        else if (nowOpened)
        {
            anim.Play("Opened");
        }
        else
        {
            anim.Play("Hidden");
        }
        KOI.Instance.gZone.gZoneUi.UpdateProgress(this);
    }

    public void ProgressNext()
    {
        // Neighbour unlocking isn't re-run here; it happens on the next CheckAndHighlight.
        completedEvents++;
        KOI.Instance.gZone.UpdateZone();
        KOI.Instance.gZone.gZoneUi.UpdateProgress(this);
    }

    public void SetThisActive()
    {
        KOI.Instance.gZone.SetSelectorToTarget(this);
        KOI.Instance.gZone.CheckWaring();
        KOI.Instance.gZone.gZoneUi.stageWin.SetActive(true);
        SetSectorStage();
        GrindZoneManager.Instance.currentGrindSector = GetComponent<GrindSector>();
        KOI.Instance.gZone.gZoneUi.UpdateProgress(this);
        // StartGrindSector refuses to start a run while gSector is null, so this assignment is
        // what allows a run.
        KOI.Instance.gZone.gSector = this;
    }

    public void ActiveHiddenObject(bool show)
    {
        if (show)
        {
            HiddenObject.SetActive(true);
        }
        else
        {
            HiddenObject.SetActive(false);
        }
    }
}

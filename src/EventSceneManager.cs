/*
 * Runs one loaded event scene. It spawns actors into indexed or named zones, places the player's
 * team and reward gifts, toggles search highlighting and exit points, and hands scene changes to
 * WorldManager's transition. CreateCrew and CreateNpcByZoneId both go through CreateActorAtZone,
 * which parents each actor to its zone and records it in ActiveActors.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventSceneManager : MonoBehaviour
{
    public string theSceneName;
    public ActorZone GiftPlace;

    [Header("Name it MainCamera or set manually")]
    public Camera MainCamera;

    public bool canBeSearched;

    public Fungus.Flowchart searchFlow;

    public ParticleSystem selectorEffect;

    public Material originalSky;

    [Header("ACTORS")]
    public List<Actor> ActiveActors = new List<Actor>();
    public List<ParticleSystem> ActiveEffects = new List<ParticleSystem>();

    [Header("ZONES")]
    public List<ActorZone> ActorPlaces = new List<ActorZone>();
    public List<ActorZone> TeamPlaces = new List<ActorZone>();
    public List<ClickableObject> TransitionPlaces = new List<ClickableObject>();
    public List<ClickableObject> ImportantObjects = new List<ClickableObject>();
    public List<Camera> OtherCameras = new List<Camera>();



    private void Start()
    {
        // Only a direct child named MainCamera is looked up, and only when no camera was assigned.
        if(MainCamera == null && transform.Find("MainCamera") != null)
        {
            MainCamera = transform.Find("MainCamera").GetComponent<Camera>();
        }
    }

    public void ChangeSearchMode(bool turnOn)
    {
        // The flag is written on WorldManager's current scene, not on this component's own field
        // unless this is that scene.
        WorldManager.Instance.currentScene.canBeSearched = turnOn;
        if (turnOn)
        {
            foreach (var IO in ImportantObjects)
            {
                if(IO != null)
                {
                    // Clearing first keeps repeated calls from stacking selector effects; null
                    // entries in the list are skipped.
                    IO.ClearEffects();
                    IO.AddEffect(selectorEffect);
                }
            }
        }
        else
        {
            foreach (var IO in ImportantObjects)
            {
                if (IO != null)
                {
                    IO.ClearEffects();
                }
            }
        }
    }



    public void ShowTransitions(bool toShow)
    {
        foreach (var tran in TransitionPlaces)
        {
            tran.gameObject.SetActive(toShow);
            tran.isVisible = toShow;
        }
    }


    public void ExitThis() {
        // The dialog is stopped and the destination set before the transition starts, the same
        // order that ChangeScene follows.
        WorldManager.Instance.WorldDialog.Stop();
        WorldManager.Instance.NextTo = GameMode.GRIND_ZONE;

        WorldManager.Instance.WorldTransition.StartLoading();
    }

    public void ChangeScene(SceneEvent newScene)
    {
        // Before the switch, the grind zone UI is hidden and any created grind zone is destroyed;
        // each step is skipped when its object is absent.
        if(KOI.Instance.gZone.gZoneUi != null) {
            KOI.Instance.gZone.gZoneUi.gameObject.SetActive(false);
        }
        if(KOI.Instance.gZone.createdGZone != null) {
            Destroy(KOI.Instance.gZone.createdGZone);
        }
        WorldManager.Instance.NextScene = newScene;
        WorldManager.Instance.NextTo = GameMode.SCENE;

        WorldManager.Instance.WorldTransition.StartLoading();
    }

    public Actor CreateActorAtZone(Actor who, ActorZone where)
    {
        // The copy is created as a child of the zone, so it is placed relative to the zone's
        // transform.
        Actor newActor = Instantiate(who.gameObject, where.gameObject.transform).GetComponent<Actor>();
        newActor.anim = newActor.GetComponent<Animator>();

        if (newActor.GetComponent<FaceScript>() != null)
        {
            newActor.GetComponent<FaceScript>().SetActorFace();
        }

        if (newActor.anim != null)
        {
            // NpcPose is 0 for STAND, 1 for SIT and 2 for every other zone type.
            if (where.zType == actorZoneType.STAND)
            {
                newActor.anim.SetInteger("NpcPose", 0);
            }
            else if (where.zType == actorZoneType.SIT)
            {
                newActor.anim.SetInteger("NpcPose", 1);
            }
            else
            {
                newActor.anim.SetInteger("NpcPose", 2);
            }
        }

        ActiveActors.Add(newActor);

        return newActor;
    }

    public void CreateCrew()
    {
        RinTeamManager teamManager = RinTeamManager.Instance;
        
        // Team data is loaded before inTeam is read.
        teamManager.LoadForBattles();

        int aCounter = 0;
        // Cleared first so that TheCrew holds only the actors spawned here.
        WorldManager.Instance.TheCrew.Clear();

        foreach (Character item in teamManager.inTeam)
        {
            // Member i goes to TeamPlaces[i], so TeamPlaces needs at least as many zones as the
            // team has members; with three members, zones 0 to 2 are used.
            Actor newmemb = CreateActorAtZone(item.actor, TeamPlaces[aCounter]);
            // Each team actor prefab must carry a ClickableObject component.
            newmemb.GetComponent<ClickableObject>().objT = clickableType.InTeam;
            WorldManager.Instance.TheCrew.Add(newmemb);

            aCounter++;
        }
    }

    public void CreateReward(TreasureReward rewardModel)
    {
        // Returns without spawning when either the gift place or the reward model is missing; the
        // gift is parented to GiftPlace.
        if (GiftPlace == null) {
            return;
        }

        if (rewardModel == null) {
            return;
        }

        GameObject newGift = Instantiate(rewardModel.gameObject, GiftPlace.gameObject.transform);

    }

    public void CreateNpcByZoneId(Actor theActor, int SpawnZone)
    {
            // SpawnZone indexes ActorPlaces directly and must be within its range.
            Actor npc = CreateActorAtZone(theActor, ActorPlaces[SpawnZone]);
            npc.GetComponent<ClickableObject>().objT = clickableType.NPC;

    }

    public ActorZone PickZoneByName(string SpawnZone)
    {
        // Falls back to the first actor zone, so ActorPlaces must not be empty. Team zones are
        // scanned last and later matches overwrite earlier ones: a name found in both
        // ActorPlaces[2] and TeamPlaces[1] yields TeamPlaces[1].
        ActorZone gotZone = ActorPlaces[0];

        foreach (ActorZone GZ in ActorPlaces)
        {
            if(SpawnZone == GZ.zName)
            {
                gotZone = GZ;
            }
        }

        foreach (ActorZone GZ in TeamPlaces)
        {
            if (SpawnZone == GZ.zName)
            {
                gotZone = GZ;
            }
        }

        return gotZone;
    }
}

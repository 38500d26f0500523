/*
 * Stages scenes on the ship deck. It spawns actor prefabs at indexed spawn points and tracks them
 * in two parallel lists, where the same index holds an actor and its name, then drives their
 * Animator, NavMeshAgent and facing by that name. Fungus flowcharts run the story: SetNextFlow
 * queues a flowchart block that the next EnterTheDeck starts once and then forgets. EnterTheDeck
 * also picks which of two say dialogs is active from DeckWander, so the Preload methods set that
 * flag before entering. GameStartScene builds the opening scene and queues its follow-up block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Fungus;

public class ShipScenesManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component has run Start once.
    /// </summary>
    public static ShipScenesManager Instance;

    /// <summary>
    /// Parallel to ActorTags: CreateActor appends to both and ClearActors empties both, so an index
    /// means the same actor in each list.
    /// </summary>
    public List<GameObject> ActiveObjects = new List<GameObject>();
    public List<string> ActorTags = new List<string>();

    /// <summary>
    /// Spawn points are chosen by index in CreateActor; GameStartScene uses index 17, so the list
    /// needs at least 18 entries.
    /// </summary>
    public List<Transform> ActorPlaces = new List<Transform>();

    //Prefabs below!
    public GameObject protagonist;

    public GameObject pirate_M;
    public GameObject pirate_F;
    public GameObject mass_people;
    public GameObject select_talker;
    public GameObject select_prefab;

    //Block executing system
    public Flowchart theFlow; //Last flow

    //Dialogue boxes
    public SayDialog cutScenes;

    public SayDialog npcTalk;

    //Launch from the first ship
    public bool DeckWander;

    //Public steps are here!
    public CamFramer xCam;

    private Flowchart onEnterFlow;
    private string onEnterFlowBlock;
    public Flowchart beginFlow;

    /// <summary>
    /// Remembers the flowchart as theFlow before running it, so CheckWin later writes into
    /// whichever flowchart ran last; the flowchart's object is activated before the block executes.
    /// </summary>
    public void RunFlow(Flowchart flow, string blockname)
    {
        theFlow = flow;
        theFlow.gameObject.SetActive(true);
        theFlow.ExecuteBlock(blockname);
    }

    /// <summary>
    /// Only stores the flowchart and block; EnterTheDeck runs and consumes them.
    /// </summary>
    public void SetNextFlow(Flowchart flow, string blockname)
    {
        onEnterFlow = flow;
        onEnterFlowBlock = blockname;
    }

    public void PreloadWanderMode()
    {
        DeckWander = true;
        EnterTheDeck();
    }

    public void PreloadCutsceneMode()
    {
        DeckWander = false;
        EnterTheDeck();
    }

    public void EnterTheDeck()
    {
        KOI.Instance.CloseAllBases();
        this.gameObject.SetActive(true);
        // Wander mode uses the npcTalk dialog and cutscene mode uses cutScenes; exactly one of the
        // two is active after this.
        if (DeckWander)
        {
            xCam.InstallRender();

            cutScenes.gameObject.SetActive(false);
            npcTalk.gameObject.SetActive(true);
        } else
        {
            cutScenes.gameObject.SetActive(true);
            npcTalk.gameObject.SetActive(false);
        }

        if (onEnterFlow != null)
        {
            // An empty block name falls back to the "Start" block.
            if (onEnterFlowBlock == string.Empty)
            {
                onEnterFlowBlock = "Start";
            }
            
            RunFlow(onEnterFlow, onEnterFlowBlock);
            // Cleared after running, so a queued flow fires on one deck entry only.
            onEnterFlow = null;
            onEnterFlowBlock = string.Empty;
        }

        MusicController.Instance.PlayTown();
    }
    private void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Starts the first ship visit in cutscene mode with ship music and the "Start" block of
    /// beginFlow, without going through EnterTheDeck.
    /// </summary>
    public void FirstShipLoad()
    {
        DeckWander = false;
        this.gameObject.SetActive(true);
        MusicController.Instance.PlayMeThatSong(MusicController.Instance.shipMusic);
        this.RunFlow(beginFlow, "Start");
    }

    public void CreateActor(GameObject theActor, string giveName, int SpawnZone)
    {
        // The actor is spawned as a child of the chosen spawn point.
        GameObject newActor = Instantiate(theActor, ActorPlaces[SpawnZone]);
        ActiveObjects.Add(newActor);
        ActorTags.Add(giveName);
    }

    public void ClearActors()
    {
        foreach (GameObject DestroyThis in ActiveObjects)
        {
            Destroy(DestroyThis);
        }

        ActiveObjects.Clear();
        ActorTags.Clear();
    }

    /// <summary>
    /// Walks every tag and, on a match, takes the index from IndexOf, which gives the first
    /// position of that name, so with duplicate names the earliest spawned actor wins. Returns null
    /// when no tag matches.
    /// </summary>
    public GameObject GetCharacterByName(string theName)
    {
        GameObject foundCharacter = null;

        foreach (string tag in ActorTags)
        {
            if (tag == theName)
            {
                foundCharacter = ActiveObjects[ActorTags.IndexOf(tag)];
            }
        }

        return foundCharacter;
    }

    /// <summary>
    /// The index is spawn order since the last ClearActors: after GameStartScene, 0 is "rin", 1 is
    /// "apir" and 2 is "mass".
    /// </summary>
    public GameObject GetCharacterByID(int theID)
    {
        return ActiveObjects[theID];
    }

    public void ActorPlayAnimaton(string actor, string anim)
    {
        GameObject myActor = GetCharacterByName(actor);
        Animator myAnimator = myActor.GetComponent<Animator>();
        myAnimator.Play(anim);
    }

    public void ActorPlayAnimID(string actor, string var_name, int the_state)
    {
        GameObject myActor = GetCharacterByName(actor);
        Animator myAnimator = myActor.GetComponent<Animator>();
        myAnimator.SetInteger(var_name, the_state);
    }

    public void MakeActorFaceActor(string actor, string targetObj)
    {
        GameObject myActor = GetCharacterByName(actor);
        GameObject myTarget = GetCharacterByName(targetObj);
        myActor.transform.LookAt(myTarget.transform);
    }

    public void MakeTargetFaceGO(string actor, GameObject targetObj)
    {
        GameObject myActor = GetCharacterByName(actor);
        myActor.transform.LookAt(targetObj.transform);
    }

    public void MakeActorSpeak(string actor, bool to_speak)
    {
        GameObject myActor = GetCharacterByName(actor);
        Animator myAnimator = myActor.GetComponent<Animator>();
        // isSpeaking and isWalking are kept opposite here and in ActorWalkTo.
        myAnimator.SetBool("isSpeaking", to_speak);
        myAnimator.SetBool("isWalking", false);

        // Only one speaker marker exists at a time: the old one is destroyed before a new one is
        // parented under the current speaker.
        if (select_talker != null)
        {
            Destroy(select_talker);
        }

        select_talker = Instantiate(select_prefab, myActor.transform);
    }

    public void ActorWalkTo(string actor, Transform destMove)
    {
        GameObject myActor = GetCharacterByName(actor);
        Animator myAnimator = myActor.GetComponent<Animator>();

        myAnimator.SetBool("isWalking", true);
        myAnimator.SetBool("isSpeaking", false);
        UnityEngine.AI.NavMeshAgent myAgent = myActor.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Movement itself is left to the NavMeshAgent; this only sets its target and the walking
        // animation.
        myAgent.SetDestination(destMove.position);
    }

    public void GameStartScene()
    {
        CreateActor(protagonist, "rin", 0);
        CreateActor(pirate_M, "apir", 17);
        CreateActor(mass_people, "mass", 0);
        MakeActorFaceActor("rin", "apir");
        ActorPlayAnimaton("rin", "idle");


        // Sets where the world returns afterward and queues the "Battle1End" block of beginFlow
        // for the next EnterTheDeck.
        WorldManager.Instance.ReturnTo = GameMode.SHIP_DECK;
        SetNextFlow(beginFlow, "Battle1End");
    }

    public void CheckWin()
    {
        // Copies eMachine's last battle result into the Fungus boolean "LastBattleWon" on the last
        // flowchart run through RunFlow.
        theFlow.SetBooleanVariable("LastBattleWon", eMachine.Instance.lastBattleWon);
    }
}

/*
 * Holds the scene-wide state for moving between game modes, spawning and finding actors, running
 * NPC dialogs, and storing story flags and named counters. StartDeck and BackToRoom set NextTo and
 * start WorldTransition loading. LoadAfterTransition switches on NextTo to tear down currentScene
 * and build what comes next, using BackToGame as the fallback, which also saves. The static
 * Instance is set only in Start. String triggers and counters live in lists on SaveLoad.Instance,
 * and each Global method just passes that list to a list-taking helper.
 */
using UnityEngine;
using System.Collections.Generic;
using Fungus;
using UnityEngine.UI;

[System.Serializable]
public class sNumList {
    public string sNumListName;
    public List<sNum> sNumItems;
}

[System.Serializable]
public class sNum {
    public string sNumID;
    public int sNumAmount;
}

public class WorldManager : MonoBehaviour {

    /// <summary>
    /// A static flag shared by every instance; LoadAfterTransition clears it first thing.
    /// </summary>
    public static bool Block3dRaycasts;

    [Header("Current Actor")]
    public Actor currentActor;
    public Actor selectedActor;
    public Text ActorName;
    public Image ActorPortrait;
    public GameObject HighlightPrefab;
    public GameObject Highlighter;
    public EventSceneManager currentScene;
    public SceneEvent currentEvent;
    public HeroesContainer currentBattle;

    public GameObject currentUiSequence;
    public Camera DlgCam;
    public Camera WorldCurrentCam;
    public Flowchart currentGlobalFlowchart;
    /// <summary>
    /// Static game mode, which starts as NEW_GAME and is updated by each transition branch.
    /// </summary>
    public static GameMode currentGameMode = GameMode.NEW_GAME;
    /// <summary>
    /// The mode BackToGame switches on; battle branches copy it into NextTo so the next dispatch
    /// goes back there.
    /// </summary>
    public GameMode ReturnTo;
    public BattleTransition WorldTransition;
    public GameMode NextTo;
    public SceneEvent NextScene;

    [Header("New NPC panel")]
    public NpcWinRelations npcWindow;
    public Text statusMessages;

    public GrindZone CurrentGrindZone;

    public List<Actor> WorldActors = new List<Actor>();
    public List<Actor> CreatedActors = new List<Actor>();

    public EventSceneManager mainDeck;

    public List<Actor> TheCrew = new List<Actor>();

    [Header("Event Info")]
    public List<EventSceneManager> eStageList = new List<EventSceneManager>();
    public List<SceneEvent> eCoreEventList = new List<SceneEvent>();

    [Header("Player")]
    public string PlayerColor = "#9844FF";
    public CustomTag pName;
    public List<SceneEvent> coreEventList = new List<SceneEvent>();

    //SHIP CREW
    public int CrewChance = 3;
    public List<npc_dlg> CrewNpcData = new List<npc_dlg>();


    [Header("World Error Window")]
    public WorldErrorWindow WorldMessageWindow;
    public GameObject SimpleShadow;

    [Header("Item Reciever")]
    public Transform AllPanesCanvas;
    public RecieverWindow recieverWindowPrefab;
    public RecieverWindow currentRecieverWindow;

    public SayDialog WorldDialog;

    public SceneEvent DEBUG_Load_On_Load;

    public GameObject npcMark;

    public static WorldManager Instance;
    public void StartDeck()
    {
        NextTo = GameMode.SHIP_DECK;
        WorldTransition.StartLoading();
    }

    public void BackToRoom()
    {
        // Hides the grind zone UI, if any, before the room transition.
        if (KOI.Instance.gZone.gZoneUi != null) { KOI.Instance.gZone.gZoneUi.gameObject.SetActive(false); }
        ReturnTo = GameMode.P_ROOM;

        NextTo = GameMode.P_ROOM;
        WorldTransition.StartLoading();
    }
    public void CreateName()
    {
        // Wraps SaveLoad.charName in color tags using PlayerColor, for example
        // {color=#9844FF}charName{/color}. ReloadTag then applies the new replacement.
        pName.replaceTagStartWith = "{color=" + PlayerColor + "}" + SaveLoad.charName + "{/color}";
        pName.ReloadTag();
    }
    public void EnterTheDeck()
    {
        // Closes the private room and removes the old scene before any new deck content is
        // created.
        currentGameMode = GameMode.SHIP_DECK;
        KOI.Instance.NewRoom.ClosePrivateRoom();
        if (currentScene != null) { Destroy(currentScene.gameObject); }
        // During the STEAM_NEWBIE story phase the first core event runs instead of the deck, so
        // eCoreEventList needs at least one entry then.
        if (SaveLoad.StoryState == StoryPhase.STEAM_NEWBIE)
        {
            eCoreEventList[0].CreateThisEvent();
        }
        else
        {
            // The deck scene is parented to this object, and MakeCrewList needs it to exist
            // because it reads its ActorPlaces.
            currentScene = Instantiate(mainDeck, transform);

            MakeCrewList();
        }

    }

    void MakeCrewList()
    {
        // The pool is every player slot whose character has a non-empty name.
        List<Character> availCrew = new List<Character>();

        foreach (Character crewMember in eMachine.Instance.charSlots_Player) {

            if (crewMember.name != string.Empty)
            {
                availCrew.Add(crewMember);
            }
        }


        foreach (ActorZone aZone in currentScene.ActorPlaces)
        {
            if (availCrew.Count > 0)
            {
                // Example: with CrewChance 3, rolls 0 to 3 place a crew member and rolls 4 to 9
                // leave the zone empty.
                int dice0 = UnityEngine.Random.Range(0, 10);
                if (dice0 <= CrewChance)
                {
                    int i = UnityEngine.Random.Range(0, availCrew.Count);
                    availCrew[i].npc.CreateCrewMemberFromNPC(aZone);
                    // Removing the picked character stops anyone appearing twice, and zones after
                    // the pool runs out stay empty.
                    availCrew.Remove(availCrew[i]);
                }
            }
        }
    }



    public void FindCurrentCrewNpcDlg()
    {
        // Needs a non-null selectedActor. Every CrewNpcData entry with the same npc_name gets
        // SetNewFlow, not only the first.
        string charName = selectedActor.npc_name;
        foreach (npc_dlg crewMemberDlg in CrewNpcData)
        {
            if (crewMemberDlg.npc_name == charName)
            {
                crewMemberDlg.SetNewFlow(selectedActor, selectedActor.npcData);
            }
        }

    }

    public void SendStatusMessage(string statText)
    {
        // The label is switched on each time, since it may have been hidden.
        statusMessages.gameObject.SetActive(true);
        statusMessages.text = statText;
    }


    //Confirm start dialog with the character
    public void ConfirmChat()
    {
        // Does nothing without a selection. FindCurrentCrewNpcDlg runs before StartDialog so any
        // flow set by SetNewFlow is in place before the actor's block executes with the dialog
        // camera.
        if (selectedActor == null) { return; }
        currentActor = selectedActor;

        FindCurrentCrewNpcDlg();

        npcWindow.gameObject.SetActive(false);
        StartDialog(selectedActor, true);
    }

    public void CancelConfirmationWin()
    {
        if (npcWindow == null) { return; }
        npcWindow.gameObject.SetActive(false);
    }

    public void ShowConfirmationWindow()
    {
        // The window reads npcData for the relation value and the fallback icon, so an actor
        // without npcData is refused with an error.
        if (selectedActor != null && selectedActor.npcData == null)//It supposed that we have all necessary info inside selected actor...
        {
            Debug.LogError("This character is not a crew member!");
            return;
        }

        if (npcWindow == null) { return; }
        if (selectedActor == null) { return; }

        npcWindow.gameObject.SetActive(true);

        npcWindow.charName.text = selectedActor.npc_text_name;

        if (selectedActor.icon != null)
        {
            npcWindow.pickedCharacterIcon.sprite = selectedActor.icon;
        }
        else
        {
            // With no icon on the actor, the portrait comes from the character behind its npcData.
            npcWindow.pickedCharacterIcon.sprite = selectedActor.npcData.CharIn.icon;
        }


        npcWindow.currentRelationValue.text = selectedActor.npcData.Relation.ToString();
    }
    //END Ship Crew

    public void SelectActor(Actor selectedOne)
    {
        // The name and portrait are shown only when set and are hidden otherwise.
        currentActor = selectedOne;
        if (currentActor.npc_text_name != null)
        {
            ActorName.text = currentActor.npc_text_name;
            ActorName.gameObject.SetActive(true);
        }
        else { ActorName.gameObject.SetActive(false); }

        if (currentActor.icon != null)
        {
            ActorPortrait.sprite = currentActor.icon;
            ActorPortrait.gameObject.SetActive(true);
        }
        else { ActorPortrait.gameObject.SetActive(false); }

        if (Highlighter != null)
        {
            // The old highlight is destroyed before a new one is parented to the chosen actor, so
            // repeated calls leave a single highlight from this method.
            Destroy(Highlighter.gameObject);
        }
        if (HighlightPrefab != null)
        {
            Highlighter = Instantiate(HighlightPrefab, currentActor.transform);
        }
    }


    public void LoadAfterTransition()
    {
        // Runs before the dispatch whatever NextTo is, so raycast blocking and the NPC window
        // never carry over into the new mode.
        Block3dRaycasts = false;
        CancelConfirmationWin();

        switch (NextTo)
        {
            case GameMode.TIME_PASS:
            Debug.Log("Time pass...");
            // Time passing builds no scene. Only the ad text differs, depending on whether the
            // player came from the grind zone.
            if (ReturnTo == GameMode.GRIND_ZONE)
            {
                KOI.Instance.AdsWin.RunAdvs("You've found... a commercial!");
            }
            else
            {
                KOI.Instance.AdsWin.RunAdvs(string.Empty);
                WorldMessageAny("Some time passed...", MessageTypeWin.NEUTRAL);
            }
                break;
            case GameMode.SCENE:
                Debug.Log("Next: Scene");

                KOI.Instance.bManager.ClearBattleData();

                // The old scene and its created actors go before NextScene is built. With no
                // NextScene, BackToGame picks the destination from ReturnTo.
                if (currentScene != null) { Destroy(currentScene.gameObject); ClearActors(); }
                if (NextScene != null)
                {
                    currentGameMode = GameMode.SCENE;
                    NextScene.CreateThisEvent();
                }
                else
                {
                    Debug.Log("Next: Back to game");
                    BackToGame();//if there is no next scene
                }

                break;

            case GameMode.BATTLE:
                Debug.Log("Next: Battle");
                if (Instance.currentScene != null) { Destroy(Instance.currentScene.gameObject); }

                currentGameMode = GameMode.BATTLE;
                // NextTo is set to ReturnTo so the transition after the battle goes back to the
                // mode the battle was entered from.
                NextTo = ReturnTo;

                // The battle starts through the current grind zone, so CurrentGrindZone must be
                // set for this branch.
                CurrentGrindZone.GrindSceneActivated();// This gives an ability to find another enemy squad for the next fight.

                break;

            case GameMode.SHIP_DECK:
                Debug.Log("Next: Deck");
                currentGameMode = GameMode.SHIP_DECK;

                MonoSingleton<BattleManager>.Inst.ClearBattleData();
                EnterTheDeck();

                break;

            case GameMode.EVENT_BATTLE:

                Debug.Log("Next: Event battle");
                if (Instance.currentScene != null) { Destroy(Instance.currentScene.gameObject); }

                // Event battles use the BATTLE mode too but start through WorldTransition instead
                // of the grind zone.
                currentGameMode = GameMode.BATTLE;
                NextTo = ReturnTo;

                Instance.WorldTransition.MakeEventBattle();

                break;

            case GameMode.P_ROOM:

                Debug.Log("Next: You room");
                currentGameMode = GameMode.P_ROOM;
                if (currentScene != null) { Destroy(currentScene.gameObject); ClearActors(); }

                NewPrivateRoom.EnterTheRoom();

                break;

            // Any other NextTo value, such as GRIND_ZONE, goes through BackToGame.
            default:
                Debug.Log("Next: Back to game 2");
                BackToGame();
                break;

        }
    }

    public void StartDialog(Actor npc, bool useCamera)
    {
        LogShower.Instance.ClearLog();
        // The npc's mark is removed once the dialog starts.
        if (npc.npcMark != null) { Destroy(npc.npcMark); }

        currentActor = npc;
        ActorName.text = currentActor.npc_text_name;
        if (currentActor.icon != null) { ActorPortrait.sprite = currentActor.icon; }

        if (useCamera)//Some dialogs dont need to switch camera... Tavern is one of them
        {
            // Needs a currentScene. Its main camera is stored in WorldCurrentCam and turned off,
            // and a DlgCam copy is parented to the npc as its personalCam.
            WorldCurrentCam = currentScene.MainCamera;
            currentScene.MainCamera.gameObject.SetActive(false);

            npc.personalCam = Instantiate(Instance.DlgCam, npc.transform);
            if (currentActor.GetComponent<ShadowFaker>() != null) { currentActor.GetComponent<ShadowFaker>().ExpandShadow(); }
        }


        // currentFlowchart exists only if ApplyActor found an npcFlowchart, and currentBlockName
        // comes from the block passed there.
        npc.currentFlowchart.ExecuteBlock(npc.currentBlockName);

    }
    public void BackToGame()
    {
        // Every return runs an ad, clears battle data and drops the scene before branching on
        // ReturnTo.
        KOI.Instance.AdsWin.RunAdvs(KOI.Instance.AdsWin.RandomMessage());
        KOI.Instance.bManager.ClearBattleData();
        if (currentScene != null) { Destroy(currentScene.gameObject); }

        switch (Instance.ReturnTo)
        {
            case GameMode.GRIND_ZONE:
                currentGameMode = GameMode.GRIND_ZONE;
                KOI.Instance.gZone.GrindLoad();
                break;

            case GameMode.P_ROOM:

                currentGameMode = GameMode.P_ROOM;
                NextTo = GameMode.P_ROOM;
                if (currentScene != null) { Destroy(currentScene.gameObject); ClearActors(); }

                break;

            case GameMode.SHIP_DECK:
                currentGameMode = GameMode.SHIP_DECK;
                EnterTheDeck();
                break;

            // Without a NextScene, a SCENE return falls back to the private room.
            case GameMode.SCENE:
                if (NextScene != null)
                {
                    currentGameMode = GameMode.SCENE;
                    NextScene.CreateThisEvent();
                }
                else//if there is no other scene
                {
                    currentGameMode = GameMode.P_ROOM;
                    NewPrivateRoom.EnterTheRoom();
                }
                break;
        }
        // Reached after every branch, so any ReturnTo, including ones not listed, ends with a
        // save.
        SaveLoad.Instance.Save();
    }

    private void Start()
    {
        // Other objects can use Instance only after this Start has run. A set DEBUG_Load_On_Load
        // event is created at once.
        Instance = this;
        if (DEBUG_Load_On_Load != null) { DEBUG_Load_On_Load.CreateThisEvent(); }
    }

    //THESE GLOABL STRIGGERS
    public bool CheckGlobalStrigger(string strigger)
    {
        return CheckStrigger(SaveLoad.Instance.sTriggers, strigger);
    }

    public bool CheckStrigger(List<string> where,string strigger)
    {
        // A linear search for an exact string match.
        foreach (string v in where)
        {
            if (v == strigger)
            {
               return true;
            }
        }
        return false;
    }

    public void AddGlobalStrigger(string strigger) {
        AddStrigger(SaveLoad.Instance.sTriggers,strigger);
    }

    public void AddStrigger(List<string> sList, string strigger)
    {
        // Adding is skipped when the trigger is already present, so each trigger is stored at most
        // once through this path.
        if (!CheckStrigger(sList, strigger))
        {
            sList.Add(strigger);
        }
    }

    public void RemoveGlobalStrigger(string strigger)
    {
        RemoveStrigger(SaveLoad.Instance.sTriggers, strigger);
    }

    public void RemoveStrigger(List<string> where, string strigger)
    {
        where.RemoveAll(v => v == strigger);
    }
    //THESE GLOABL VALUES

    public bool CheckGlobalSnum(string sName, int sAmount)
    {
        return CheckSnum(SaveLoad.Instance.sNums, sName, sAmount);
    }

    public bool CheckSnum(List<sNum> where, string sName, int sAmount)
    {
        // The first entry with the name decides. A missing counter gives false even when sAmount
        // is 0, and for example 3 checked against 5 gives false.
        foreach (sNum v in where)
        {
            if (v.sNumID == sName)
            {
                if (v.sNumAmount >= sAmount) { return true; }
                else
                    return false;
            }
        }
        return false;
    }

    public int GetGlobalSnum(string sName)
    {
        return GetSnum(SaveLoad.Instance.sNums, sName);
    }

    public int GetSnum(List<sNum> where, string sName)
    {
        foreach (sNum v in where)
        {
            if (v.sNumID == sName)
            {
                // Gives 0 both for a missing counter and for one at zero or below.
                if (v.sNumAmount > 0) { return v.sNumAmount; }
                else
                    return 0;
            }
        }
        return 0;
    }

    public void ChangeGlobalSnum(string sName, int sAmount,bool setTo)
    {
        ChangeSnum(SaveLoad.Instance.sNums, sName, sAmount,setTo);
    }

    public void ChangeSnum(List<sNum> where, string sName, int sAmount, bool setTo)
    {
        bool changed = false;
        // Every entry with the name is changed, either by adding sAmount or by setting it.
        foreach (sNum v in where)
        {
            if (v.sNumID == sName)
            {
                changed = true;
                if (!setTo) { v.sNumAmount += sAmount; }
                else
                {
                    v.sNumAmount = sAmount;
                }
                // Clamps at zero. For example, 2 plus -5 gives -3, which is stored as 0.
                if (v.sNumAmount <= 0) { v.sNumAmount = 0; }
            }
        }

        // A missing counter is created with sAmount in both modes, clamped the same way, so adding
        // 4 to a missing name stores 4.
        if (!changed)//if no var with given name - create  new one
        {
            sNum Val = new sNum();
            Val.sNumID = sName;
            Val.sNumAmount = sAmount;
            if (Val.sNumAmount <= 0) { Val.sNumAmount = 0; }
            where.Add(Val);
        }
    }

    //OLD PART
    public void SetActor(Actor newActiveActor)
    {
        currentActor = newActiveActor;
    }


    public bool CheckCrewInTeam(string crew_type)
    {
        // Reloads the team before scanning, so the check sees the current lineup by char_ref.
        RinTeamManager.Instance.LoadForBattles();
        foreach (Character TCHar in RinTeamManager.Instance.inTeam)
        {
            if (TCHar.char_ref == crew_type)
            {
                return true;
            }
        }
        return false;
    }

    //YET ANOTHER REALIZATION
    public void CreateActorPlus(Actor createActor, string aZone,string newName, Flowchart theFlow, string blockName, Sprite newFace, bool isClickable)
    {
        Debug.Log("1-1 check "+Time.time);
        Actor newActor = currentScene.CreateActorAtZone(createActor, currentScene.PickZoneByName(aZone));
        Debug.Log("1-2 check "+ Time.time);
        // The flowchart and face are applied before ApplyActor, so ApplyActor copies this
        // flowchart onto the new actor.
        if (theFlow != null)
        {
            newActor.npcFlowchart = theFlow;
        }

        if (newFace != null) { newActor.icon = newFace; }
        Debug.Log("1-3 check " + Time.time);

        ApplyActor(newActor,aZone,blockName,newName,isClickable);
        newActor.GetComponent<ClickableObject>().objT = clickableType.NPC;
        Debug.Log("1-4 check " + Time.time);
        // Only clickable actors get an npc mark, which StartDialog destroys when talking starts.
        if (isClickable) { newActor.npcMark = Instantiate(Instance.npcMark, newActor.transform); }
    }

    private void ApplyActor(Actor newActor, string aZone, string block, string newName, bool isClickable)
    {
        Debug.Log("2-1 check "+Time.time);
        // The flowchart template is copied and parented to the actor, and StartDialog later runs
        // blocks on that copy.
        if (newActor.npcFlowchart != null) { newActor.currentFlowchart = Instantiate(newActor.npcFlowchart, newActor.transform); }
        Debug.Log("2-2 check "+Time.time);
        ClickableObject C = newActor.GetComponent<ClickableObject>();

        // Clickability doubles as whether the actor can speak.
        newActor.canSpeak = isClickable;
        newActor.npc_text_name = newName;
        newActor.currentBlockName = block;
        Debug.Log("2-3 check " + Time.time);
        // Registering here lets FindStageActorByName find the actor and ClearActors destroy it.
        CreatedActors.Add(newActor);
    }

    public void CreateActorNPC(string aName, string aZone, string block, string newName, bool isClickable)
    {

        // The actor is cloned from the WorldActors entry whose npc_name matches aName.
        Actor createActor = currentScene.CreateActorAtZone(GetActorByName(aName), currentScene.PickZoneByName(aZone));

        ApplyActor(createActor, aZone, block, newName, isClickable);
        createActor.GetComponent<ClickableObject>().objT = clickableType.NPC;
    }

    public Actor GetCrewMemeber(int crewID)
    {
        // Returns null, with a log, when crewID is at or past the end of TheCrew.
        if (crewID < TheCrew.Count)
        {
            return TheCrew[crewID];
        }
        else
        {
            Debug.Log("There is no crew member number " + crewID);
            return null;
        }
    }

    public Actor FindStageActorByName(string npcName)
    {
        // The names team1 to team3 map to TheCrew slots 0 to 2 and return that result, even when
        // it is null, without searching further.
        if (npcName == "team1")
        {
            return GetCrewMemeber(0);
        }
        else
        {
            if (npcName == "team2")
            {
                return GetCrewMemeber(1);
            }
            else
            {
                if (npcName == "team3")
                {
                    return GetCrewMemeber(2);
                }
            }
        }
            // Created actors are searched before the scene's ActiveActors, so a created actor wins
            // over a scene actor with the same name.
            foreach (Actor v in CreatedActors)
            {
                if (v.npc_name == npcName) { return v; }
            }

            foreach (Actor x in currentScene.ActiveActors)
            {
                if (x.npc_name == npcName) { return x; }
            }

            Debug.Log("Actor not found. Sorry.");
            return null;
    }

    public void ClearActors()
    {
        // Destroys the objects and then empties the list, so later lookups do not return destroyed
        // actors.
        foreach (Actor v in CreatedActors) { Destroy(v.gameObject); }
        CreatedActors.Clear();
    }

    public Actor GetActorByName(string actor_name)
    {
        foreach (Actor v in WorldActors)
        {
            if (v.npc_name == actor_name) { return v; }
        }
        return null;
    }

    public EventSceneManager GetSceneByName(string scene_name)
    {
        foreach (EventSceneManager v in eStageList)
        {
            if (v.theSceneName == scene_name) { return v; }
        }
        return null;
    }


    public void WorldErrorMessage(string theMessage) {
        WorldMessageWindow.WorldMessage(theMessage,MessageTypeWin.ERROR);
    }

    public void WorldMessageAny(string theMessage, MessageTypeWin mType)
    {
        WorldMessageWindow.WorldMessage(theMessage, mType);
    }

    public bool CheckSearchMode()
    {
        // Search mode needs a scene that exists, allows searching and has a searchFlow.
        if (currentScene == null) { return false; }
        if (!currentScene.canBeSearched) { return false; }
        if (currentScene.searchFlow == null) { return false; }
        else
            return true;
    }
}

// Builds the main scene as the engine would load it: managers, UI panels and prefabs, with their Inspector fields.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// The order of calls matters. BuildSleep must precede BuildTownBase, whose Bed button uses
    /// koi.SleepWin. BuildWorldUi needs koi.gZone and koi.bManager. BuildItems needs
    /// koi.ultimateMenu and koi.rBase. BuildSettings needs the BeginMenu from BuildMenu and the
    /// message window and AdsWin from BuildWorldUi.
    /// </summary>
    public static void Build()
    {
        GameObject root = Ui.Obj("Main", null, false);
        Transform r = root.transform;
        // Row and window templates are parented under Prefabs rather than placed in the visible
        // panels.
        Transform prefabs = Ui.Obj("Prefabs", r, false).transform;

        KOI koi = Ui.Add<KOI>("KOI", r);
        SaveLoad save = Ui.Add<SaveLoad>("SaveLoad", r);
        GD_MECHANIZM gd = Ui.Add<GD_MECHANIZM>("GD_MECHANIZM", r);
        gd.newData = Resources.Load<PersonalData>("Rin/Null/new_pdata");
        gd.nullChar = Resources.Load<Character>("Rin/Null/null_char");
        gd.nullNPC = Resources.Load<NPC_Data>("Rin/Null/null_npc");
        gd.null_weapon = Resources.Load<Weapon>("Rin/Null/null_weapon");
        gd.null_device = Resources.Load<Device>("Rin/Null/null_device");
        gd.null_magic = Resources.Load<Magic>("Rin/Null/null_magic");
        // SaveLoad and koi both reach the same GD_MECHANIZM instance.
        save.GD_m = gd;
        // This five-zero list is replaced later by BuildItems with an 18-entry list.
        save.allResourcesSaved = new List<int> { 0, 0, 0, 0, 0 };
        koi.eSaveLoad = save;
        koi.gdMechanizm = gd;

        eMachine machine = Ui.Add<eMachine>("eMachine", r);
        // eMachine shares gd's blank PersonalData and Character assets; no copies are made.
        machine.ClearPData = gd.newData;
        machine.ClearCharacter = gd.nullChar;

        MusicController music = Ui.Add<MusicController>("MusicController", r);
        music.newGame = Resources.Load<AudioClip>("Music/new_game");
        music.shipMusic = Resources.Load<AudioClip>("Music/ship");
        Ui.Add<SoundController>("SoundController", r);
        Ui.Add<NewSettings>("NewSettings", r);

        LocChanger loc = Ui.Add<LocChanger>("LocChanger", r);
        // The Fungus Localization component sits on the LocChanger's object and reads the
        // "Loc/Story" file.
        loc.theLoc = loc.gameObject.AddComponent<Fungus.Localization>();
        loc.theLoc.localizationFile = "Loc/Story";
        // Each prefab under Resources/Loc/Modules contributes its LocModule component. An empty
        // folder adds nothing.
        foreach (GameObject module in Resources.LoadAll<GameObject>("Loc/Modules"))
            loc.modulePrefabs.Add(module.GetComponent<LocModule>());
        koi.theLocChanger = loc;

        WorldManager world = Ui.Add<WorldManager>("WorldManager", r);
        world.pName = world.gameObject.AddComponent<Fungus.CustomTag>();
        // The "{pname}" tag is the object passed to BuildPlayerFile, so the register and the story
        // use the same tag instance.
        world.pName.tagStartSymbol = "{pname}";
        koi.bManager = Ui.Add<BattleManager>("BattleManager", r);

        RinTeamManager team = Ui.Add<RinTeamManager>("RinTeamManager", r);
        team.CrewSetupNew = Ui.Obj("CrewSetupNew", team.transform, false);
        team.charCount = Ui.Text("charCount", team.CrewSetupNew.transform);
        team.roster_panel = Ui.Obj("roster_panel", team.transform).transform;
        team.UltimateCharSlotPrefab = Ui.Add<UltimateCharSlot>("UltimateCharSlot", prefabs);
        // Three team slots each get a card, and each card links back to its slot: slot.linkedUCS
        // points to the card, card.linkedITS points to the slot, and IsInTeamSlot is set on the
        // card.
        for (int i = 1; i <= 3; i++)
        {
            InTeamSlot slot = Ui.Add<InTeamSlot>("TeamSlot" + i, team.transform);
            slot.linkedUCS = Ui.Add<UltimateCharSlot>("Card", slot.transform);
            slot.linkedUCS.IsInTeamSlot = true;
            slot.linkedUCS.linkedITS = slot;
            team.in_team_slots.Add(slot);
        }
        // These are five thresholds, from 0 to 80 in steps of 20.
        team.SkillOpenAtRelation = new List<int> { 0, 20, 40, 60, 80 };

        GrindZone grind = Ui.Add<GrindZone>("GrindZone", r, false);
        grind.RinTeam = team;
        grind.EMCH = machine;
        grind.GrindButton = Ui.Field<Button>(grind, "GrindButton");
        grind.empty_team_slot = Ui.Child(grind, "empty_team_slot");
        // Three grind slots match the three team slots above, one icon each.
        for (int i = 1; i <= 3; i++)
        {
            GrindTeamSlot slot = Ui.Add<GrindTeamSlot>("GrindTeamSlot" + i, grind.transform);
            slot.charIcon = Ui.Add<Image>("charIcon", slot.transform);
            grind.CurrentTeam.Add(slot);
        }
        // RinTeamManager and koi both hold the same GrindZone.
        team.theGZ = grind;
        koi.gZone = grind;

        NewPrivateRoom room = Ui.Add<NewPrivateRoom>("PrivateRoom", r, false);
        koi.NewRoom = room;
        // The game menu must exist first because its toggle button goes into the room. BuildSleep
        // must come before BuildTownBase, whose Bed button calls koi.SleepWin.LaunchSleeper.
        BuildGameMenu(r, koi, room, prefabs);
        BuildSleep(r, koi);
        BuildTownBase(room.transform, koi);

        eGenerator gen = Ui.Add<eGenerator>("eGenerator", r);
        gen.rinDefault = Resources.Load<Character>("Rin/CharPrefs/rin");
        gen.QuestWeapons.Add(Resources.Load<Weapon>("Rin/InvPrefabs/Weapons/rusty_sword"));
        // The generator reuses gd's null weapon, device and magic assets and its blank
        // PersonalData.
        gen.nullWeapon = gd.null_weapon;
        gen.nullDevice = gd.null_device;
        gen.nullMagic = gd.null_magic;
        gen.newCharData = gd.newData;
        // Each name pool holds five entries.
        gen.manNames = new[] { "Arno", "Bren", "Caius", "Doran", "Evran" };
        gen.femNames = new[] { "Ayla", "Brisa", "Cora", "Dena", "Elin" };
        gen.uSurnames = new[] { "Vale", "Storm", "Reed", "Ash", "Hollow" };

        BuildWorldUi(r, world, koi);

        Fungus.SayDialog say = Ui.Add<Fungus.SayDialog>("SayDialog", r);
        say.nameText = Ui.Text("NameText", say.transform);
        say.storyText = Ui.Text("StoryText", say.transform);
        world.WorldDialog = say;
        Transform events = Ui.Obj("Events", world.transform).transform;
        // The FirstDay event prefab is instantiated under the Events object and goes into
        // coreEventList. DeckIntro goes into the separate eCoreEventList.
        world.coreEventList.Add(Object.Instantiate(Resources.Load<GameObject>("Events/FirstDay"), events).GetComponent<SceneEvent>());

        world.eCoreEventList.Add(Object.Instantiate(Resources.Load<GameObject>("Events/DeckIntro"), events).GetComponent<SceneEvent>());
        BuildDeck(r);

        BuildPlayerFile(r, world.pName);
        BuildMenu(r, save);
        BuildCrew(r, koi, team, prefabs);
        BuildItems(r, koi, prefabs);
        BuildSettings(r, koi, prefabs);
        BuildBattle(r, koi, prefabs);
        // Activation comes last, so components that only now become active run Awake and OnEnable
        // with every field already wired.
        root.SetActive(true);
    }

    /// <summary>The hub shown with the room: money and energy, the cabin, going out, the town's talk; the cabin's ladder leads up to the deck.</summary>
    static void BuildTownBase(Transform room, KOI koi)
    {
        RinTownBase hub = Ui.Add<RinTownBase>("TownBase", room);
        Transform h = hub.transform;
        hub.MoneyText = Ui.Text("MoneyText", h);
        hub.EnegryText = Ui.Text("EnegryText", h);
        // The hub's grindActivator is the GrindZone from Build, via koi.gZone.
        hub.grindActivator = koi.gZone;
        hub.townMenu = Ui.Obj("townMenu", h);
        hub.thingsPanel = Ui.Obj("thingsPanel", h);
        hub.actionsPanel = Ui.Obj("actionsPanel", h);
        hub.questSection = Ui.Obj("questSection", h);
        Ui.Button("Cabin", hub.actionsPanel.transform, hub.RoomEnter, "Cabin");
        Ui.Button("Grind", hub.actionsPanel.transform, hub.LoadGrind, "Go grinding");
        Ui.Button("Gossip", hub.questSection.transform, hub.R_EventDLG, "Listen to the docks");

        hub.pRoom = Ui.Add<PrivateRoom>("Room", h, false);
        hub.pRoom.anim = hub.pRoom.gameObject.AddComponent<Animator>();
        hub.pRoom.coreMenu = hub.pRoom.gameObject.AddComponent<CorePanelMenu>();
        // Both leave clips call HideThis by name at their half-way mark.
        hub.pRoom.anim.AddClipEvent("LeaveShip2", 0.5f, "HideThis");
        hub.pRoom.anim.AddClipEvent("LeaveShip3", 0.5f, "HideThis");
        hub.pRoomPanels = Ui.Obj("RoomPanels", hub.pRoom.transform);
        Ui.Button("LeaveCabin", hub.pRoomPanels.transform, hub.LeaveRoomB, "Leave the cabin");
        // This line needs koi.SleepWin from BuildSleep. A null SleepWin would make the method
        // group throw here.
        Ui.Button("Bed", hub.pRoomPanels.transform, koi.SleepWin.LaunchSleeper, "Sleep");
        ClickableObject ladder = Ui.Add<ClickableObject>("DeckLadder", hub.pRoomPanels.transform);
        ladder.objT = clickableType.ToDeck;
        // Unity's mouse events and physics raycasts only reach an object with a collider, so the
        // ladder gets a BoxCollider.
        ladder.gameObject.AddComponent<BoxCollider>();

        // The Town prefab must carry a TownManager. A Flowchart reading "Stories/Town" is added to
        // its object.
        TownManager town = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Town"), h).GetComponent<TownManager>();
        town.flowchart = town.gameObject.AddComponent<Fungus.Flowchart>();
        town.flowchart.storyPath = "Stories/Town";
        // The chained assignment gives the town manager and the hub the same SayDialog instance.
        town.sayDialog = hub.dlg = Ui.Add<Fungus.SayDialog>("TownDialog", h);
        hub.dlg.gameObject.AddComponent<Animator>();
        hub.dlg.nameText = Ui.Text("NameText", hub.dlg.transform);
        hub.dlg.storyText = Ui.Text("StoryText", hub.dlg.transform);
        hub.townManager = town;
        koi.rBase = hub;
        koi.iTown = Ui.Add<InnerTown>("InnerTown", h);
        Gender_Changer gender = Ui.Add<Gender_Changer>("Gender", h, false);
        gender.gameObject.AddComponent<Image>();
        gender.tManager = town;
        // The object is activated only after tManager is set, so OnEnable on its components finds
        // the town manager assigned.
        gender.gameObject.SetActive(true);
    }

    /// <summary>The sleep question and the sleep screen with its countdown.</summary>
    static void BuildSleep(Transform r, KOI koi)
    {
        SleepingMode sleeper = Ui.Add<SleepingMode>("SleepingMode", r, false);
        sleeper.currentTime = Ui.Field<Text>(sleeper, "currentTime");
        sleeper.timeUntilAwake = Ui.Field<Text>(sleeper, "timeUntilAwake");
        sleeper.skipForAdv = Ui.Button("WatchAd", sleeper.transform, sleeper.WatchAdvToSkip, "Watch an ad to wake up");
        sleeper.skipForSp = Ui.Button("SkipForTokens", sleeper.transform, null, "Wake up for tokens");
        sleeper.wakeUp = Ui.Button("WakeUp", sleeper.transform, sleeper.WakeUp, "Wake up");
        sleeper.noSleepW = Ui.Add<NoSleepWin>("NoSleepWin", sleeper.transform, false);
        koi.Sleeper = sleeper;

        // The sleep window and the sleep screen refer to each other: ask.sleeper and
        // sleeper.yesSleepW.
        SleepWindow ask = Ui.Add<SleepWindow>("SleepWindow", r, false);
        ask.anim = ask.gameObject.AddComponent<Animator>();
        ask.sleeper = sleeper;
        Ui.Text("Question", ask.transform, "Sleep until morning?");
        // Yes goes to the sleep screen's SleepOrNot, and No stays in the question window with
        // CancelSleep.
        Ui.Button("Yes", ask.transform, sleeper.SleepOrNot, "Sleep");
        Ui.Button("No", ask.transform, ask.CancelSleep, "Not now");
        sleeper.yesSleepW = ask;
        koi.SleepWin = ask;
        Ui.Add<AdManager>("AdManager", r);
    }

    /// <summary>The in-game menu the room opens, with its panels: the crew and the quest log.</summary>
    static void BuildGameMenu(Transform r, KOI koi, NewPrivateRoom room, Transform prefabs)
    {
        UltimateMenuController menu = Ui.Add<UltimateMenuController>("GameMenu", r, false);
        Transform m = menu.transform;
        menu.gameObject.AddComponent<Animator>();
        // ToggleButton stores the Animator added to the Menu button in the room, not the Button
        // itself.
        menu.ToggleButton = Ui.Button("Menu", room.transform, menu.ToggleUltimateMenu, "Menu").gameObject.AddComponent<Animator>();
        menu.HintBorder = Ui.Text("HintBorder", m);
        menu.Hints = new List<string> { "Talk to your crew: their trust opens new skills.", "Sleep restores your energy." };
        Ui.Button("Close", m, menu.CloseThisInstantly, "Close");
        Ui.Button("Crew", m, () => menu.RunCrew(), "Crew");
        menu.CrewMenu = Ui.Obj("CrewMenu", m, false);
        koi.ultimateMenu = menu;

        // The QuestManager prefab is instantiated under the menu and then deactivated, so it stays
        // hidden until it is activated again.
        QuestManager quests = Object.Instantiate(Resources.Load<GameObject>("Prefabs/QuestManager"), m).GetComponent<QuestManager>();
        quests.gameObject.SetActive(false);
        Ui.Button("Quests", m, quests.LoadThis, "Quests");
        quests.QuestRoot = Ui.Obj("QuestRoot", quests.transform).transform;
        quests.QuestCountText = Ui.Text("QuestCountText", quests.transform);
        quests.QuestPrefab = QuestRow("QuestRow", prefabs);
        // QuestRow builds both the list row template and the details view. The details view gets
        // two extra texts, Description and Owner.
        quests.WhereToShow = QuestRow("QuestDetails", quests.transform);
        quests.WhereToShow.description_text = Ui.Text("Description", quests.WhereToShow.transform);
        quests.WhereToShow.owner_text = Ui.Text("Owner", quests.WhereToShow.transform);
        koi.quests = quests;
        // Panel indexes start as 0 for the crew and 1 for the quests. BuildSettings later appends
        // Setup at the current count.
        menu.allPanels = new List<GameObject> { menu.CrewMenu, quests.gameObject };
    }

    static NewQuestItem QuestRow(string name, Transform parent)
    {
        NewQuestItem row = Ui.Add<NewQuestItem>(name, parent);
        row.name_text = Ui.Text("Name", row.transform);
        row.num_text = Ui.Text("Progress", row.transform);
        // The "done" marker is kept as its GameObject in q_status.
        row.q_status = Ui.Text("Done", row.transform, "done").gameObject;
        row.gameObject.AddComponent<Image>();
        row.gameObject.AddComponent<Button>().onClick.AddListener(row.ShowThisItem);
        return row;
    }

    /// <summary>The story's stage furniture: speaker label, talk window, messages, transition, dialogue history.</summary>
    static void BuildWorldUi(Transform r, WorldManager world, KOI koi)
    {
        // ReturnTo is set to GameMode.SCENE.
        world.ReturnTo = GameMode.SCENE;
        world.ActorName = Ui.Text("ActorName", world.transform);
        world.ActorPortrait = Ui.Add<Image>("ActorPortrait", world.transform);
        world.statusMessages = Ui.Text("statusMessages", world.transform);
        world.AllPanesCanvas = Ui.Obj("AllPanesCanvas", r).transform;
        world.HighlightPrefab = Resources.Load<GameObject>("Prefabs/Highlight");
        world.npcMark = Resources.Load<GameObject>("Prefabs/NpcMark");
        world.DlgCam = Resources.Load<GameObject>("Prefabs/DlgCam").GetComponent<Camera>();

        NpcWinRelations talk = Ui.Add<NpcWinRelations>("TalkWindow", world.transform, false);
        talk.charName = Ui.Text("charName", talk.transform);
        talk.pickedCharacterIcon = Ui.Add<Image>("pickedCharacterIcon", talk.transform);
        talk.currentRelationValue = Ui.Text("currentRelationValue", talk.transform);
        // Talk confirms and Not now cancels, both through WorldManager, not through the talk
        // window itself.
        Ui.Button("Talk", talk.transform, world.ConfirmChat, "Talk");
        Ui.Button("NotNow", talk.transform, world.CancelConfirmationWin, "Not now");
        world.npcWindow = talk;

        WorldErrorWindow message = Ui.Add<WorldErrorWindow>("WorldMessage", world.transform);
        message.gameObject.AddComponent<SoundPlayer>();
        message.gameObject.AddComponent<Animator>();
        message.theText = Ui.Text("theText", message.transform);
        message.theBG = message.gameObject.AddComponent<Image>();
        message.theEmoji = Ui.Add<Image>("theEmoji", message.transform);
        world.WorldMessageWindow = message;

        BattleTransition transition = Ui.Add<BattleTransition>("WorldTransition", r, false);
        Animator splash = transition.gameObject.AddComponent<Animator>();
        // The "splash" clip calls LoadCurrentWhatever at 0.5 and EndLoading at 1, by name, on
        // components of the transition's object.
        splash.AddClipEvent("splash", 0.5f, "LoadCurrentWhatever");
        splash.AddClipEvent("splash", 1f, "EndLoading");
        // The transition holds the grind zone and the battle manager set on koi earlier in Build.
        transition.gZone = koi.gZone;
        transition.battler = koi.bManager;
        world.WorldTransition = transition;

        AdvScreenPlus ads = Ui.Add<AdvScreenPlus>("AdsWin", r, false);
        ads.gameObject.AddComponent<Animator>();
        ads.hintText = Ui.Text("hintText", ads.transform);
        Ui.Button("CloseAds", ads.transform, ads.CloseThis, "Close");
        koi.AdsWin = ads;

        LogShower log = Ui.Add<LogShower>("LogShower", r);
        // LogPanel and Fader are separate children of LogShower. The history text lives inside
        // LogPanel.
        log.LogPanel = Ui.Obj("LogPanel", log.transform, false);
        log.ShowLogText = Ui.Text("ShowLogText", log.LogPanel.transform);
        log.Fader = Ui.Obj("Fader", log.transform, false);
        Ui.Button("History", log.transform, log.ShowHideLog, "History");
        Ui.Add<SceneMoveController>("SceneMoveController", r);
    }

    /// <summary>The ship deck's cutscene stage: 18 places, the deck actors and the deck's flowchart.</summary>
    static void BuildDeck(Transform r)
    {
        ShipScenesManager deck = Ui.Add<ShipScenesManager>("ShipScenesManager", r, false);
        // Eighteen places are spaced one unit apart along local x: Place0 at (0,0,0) and Place17
        // at (17,0,0), relative to the deck manager.
        for (int i = 0; i < 18; i++)
        {
            deck.ActorPlaces.Add(Ui.Obj("Place" + i, deck.transform).transform);
            deck.ActorPlaces[i].localPosition = new Vector3(i, 0, 0);
        }
        deck.protagonist = Resources.Load<GameObject>("Actors/Deck/Protagonist");
        deck.pirate_M = Resources.Load<GameObject>("Actors/Deck/PirateM");
        deck.pirate_F = Resources.Load<GameObject>("Actors/Deck/PirateF");
        deck.mass_people = Resources.Load<GameObject>("Actors/Deck/MassPeople");
        deck.select_prefab = Resources.Load<GameObject>("Prefabs/SelectTalker");
        deck.beginFlow = Ui.Add<Fungus.Flowchart>("DeckFlow", deck.transform);
        deck.beginFlow.storyPath = "Stories/Deck";
        // TheInvoker sits on the same object as the deck's Flowchart, which reads "Stories/Deck".
        deck.beginFlow.gameObject.AddComponent<TheInvoker>();
        deck.cutScenes = Ui.Add<Fungus.SayDialog>("CutScenes", deck.transform);
        deck.npcTalk = Ui.Add<Fungus.SayDialog>("NpcTalk", deck.transform, false);
        // The cut-scene and NPC dialogs get the same name and story text layout.
        foreach (Fungus.SayDialog d in new[] { deck.cutScenes, deck.npcTalk })
        {
            d.nameText = Ui.Text("NameText", d.transform);
            d.storyText = Ui.Text("StoryText", d.transform);
        }
        // CamFramer is added to the DeckCam object, next to its Camera, and xCam stores the
        // CamFramer.
        deck.xCam = Ui.Add<Camera>("DeckCam", deck.transform).gameObject.AddComponent<CamFramer>();
    }

    /// <summary>The crew register: name, gender and element card, the only place that ends NewGame.</summary>
    static void BuildPlayerFile(Transform r, Fungus.CustomTag nameTag)
    {
        PlayerFile file = Ui.Add<PlayerFile>("PlayerFile", r, false);
        Transform f = file.transform;
        file.fungTag = nameTag;
        // The typed string is ignored, and NameEntered is called on each submit.
        file.nameInput = Ui.Input("RegisterName", f, s => file.NameEntered());
        file.genderText = Ui.Text("genderText", f, "MALE");
        Ui.Button("Gender", f, file.GenderButtonPressed, "Gender");
        // colors and elements are parallel arrays, so colors[i] belongs to elements[i]. Both must
        // keep the same length.
        string[] colors = { "#E0482B", "#3FA7E0", "#E0D23F", "#9844FF" };
        theElement[] elements = { theElement.FIRE, theElement.ICE, theElement.ELECTRO, theElement.ETHER };
        for (int i = 0; i < elements.Length; i++)
        {
            // The enum value's name forms the object name and the description. For example, FIRE
            // gives "FIRECard" and "FIRE element".
            CreateCharElemCard card = Ui.Add<CreateCharElemCard>(elements[i] + "Card", f);
            card.card_element = elements[i];
            // The parsed color is written straight into the card's mainColor field through out.
            ColorUtility.TryParseHtmlString(colors[i], out card.mainColor);
            card.description = elements[i] + " element";
            card.description_Text = Ui.Text("description_Text", card.transform);
            card.strategy_Text = Ui.Text("strategy_Text", card.transform);
            card.teach_Text = Ui.Text("teach_Text", card.transform);
            card.gameObject.AddComponent<Image>();
            file.elemCardList.Add(card);
        }
        // The first card, FIRE, is the starting selection.
        file.currentElement = file.elemCardList[0];
        file.DoneButton = Ui.Button("RegisterDone", f, file.DonePressed, "Sign");
        // The first event's story waits for the signature and goes on with its "Signed" block.
        file.DoneButton.onClick.AddListener(() => WorldManager.Instance.currentGlobalFlowchart.ExecuteBlock("Signed"));
        // Sign starts non-interactable, so it has to be enabled before either of its two listeners
        // can run.
        file.DoneButton.interactable = false;
    }

    static void BuildMenu(Transform r, SaveLoad save)
    {
        BeginMenu menu = Ui.Add<BeginMenu>("BeginMenu", r);
        Transform m = menu.transform;
        // The begin menu holds the same SaveLoad that Build created and gave to koi.
        menu.saveData = save;
        menu.welcomeMessage = Ui.Text("welcomeMessage", m);
        menu.NewGameBtn = Ui.Button("NewGame", m, menu.NewGameButton, "New game");
        menu.ContinueBtn = Ui.Button("Continue", m, menu.ContinueButton, "Continue");
        menu.SettingsWin = Ui.Obj("SettingsWin", m, false);

        menu.WinNewGameOld = Ui.Obj("WinNewGameOld", m, false);
        Ui.Text("Question", menu.WinNewGameOld.transform, "Start a new game? The saved game will be lost.");
        Ui.Button("Yes", menu.WinNewGameOld.transform, menu.NewGameAnyway, "Yes");
        Ui.Button("No", menu.WinNewGameOld.transform, () => menu.WinNewGameOld.SetActive(false), "No");

        menu.CharCreation = Ui.Obj("CharCreation", m, false);
        Transform c = menu.CharCreation.transform;
        menu.CharCreation.AddComponent<Animator>();
        // The typed string is ignored. newName keeps the InputField's text component.
        InputField name = Ui.Input("NameInput", c, s => menu.NameEntered());
        menu.newName = name.textComponent;
        menu.Elements = new List<Button>();
        foreach (string element in new[] { "Fire", "Ice", "Electro", "Ether" })
        {
            // b is declared before it is assigned because a lambda in its own initializer cannot
            // read an unassigned local. The lambda reads b at click time, so each button passes
            // itself to ElemClick.
            Button b = null;
            b = Ui.Button(element, c, () => menu.ElemClick(b), element);
            menu.Elements.Add(b);
        }
        menu.DoneButton = Ui.Button("Done", c, menu.ApplyProfile, "Done");
        // Done starts non-interactable and calls ApplyProfile once enabled.
        menu.DoneButton.interactable = false;
        FirstGameSetup setup = Ui.Add<FirstGameSetup>("FirstGameSetup", r);
        setup.GDPR_use = setup.gameObject.AddComponent<ELTENIA.GDPR>();
        setup.GDPR_use.menu = menu;
        setup.gdpr_panel = Ui.Obj("gdpr_panel", setup.transform);
        Ui.Text("Notice", setup.gdpr_panel.transform, "The game keeps your progress on this device only.");
        Ui.Button("Accept", setup.gdpr_panel.transform, setup.LaunchQualityPanel, "Accept");
        setup.quality_panel = Ui.Obj("quality_panel", setup.transform, false);
        // Each quality value is copied per pass, so the buttons pass 1 to 4. NewSettings.Instance
        // is read at click time, not here.
        for (int q = 1; q <= 4; q++)
        {
            int quality = q;
            Ui.Button("SetupQuality" + q, setup.quality_panel.transform, () => NewSettings.Instance.SetCurrentQ(quality), "Quality " + q);
        }
        Ui.Button("Play", setup.quality_panel.transform, setup.RunNewGame, "Play");

        // The intro loader and the begin menu refer to each other through menu.NewGameIntro and
        // NewGameIntro.menu.
        menu.NewGameIntro = Ui.Add<IntroLoader>("NewGameIntro", r, false);
        menu.NewGameIntro.menu = menu;
        Ui.Text("IntroText", menu.NewGameIntro.transform, "A new voyage begins...");
    }
}

// Builds the old title screen ("play map") and the "Map" scene it loads: the world map, its HUD and windows.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class MapScene
{
    /// <summary>
    /// Layer indices, each turned into a single-bit mask with 1 &lt;&lt; n before use: Ground gives
    /// 256, Fog 512 and Region 1024.
    /// </summary>
    const int Ground = 8, Fog = 9, Region = 10;

    /// <summary>
    /// Builds the title UI under a new root and wires its three buttons; the root is set active
    /// only as the last step, after every button is wired.
    /// </summary>
    public static void BuildTitle()
    {
        GameObject root = Ui.Obj("Title", null, false);
        Transform r = root.transform;
        Ui.Text("Logo", r, "The World Slayer").gameObject.AddComponent<Logo_Appear>();
        Ui.Text("Subtitle", r, "an adventure on the old map").gameObject.AddComponent<iNameSlider>();
        Transform panel = Ui.Add<ShowMainPanel>("MainPanel", r).transform;
        GameObject coverer = Ui.Add<Image>("Coverer", r).gameObject;
        ButtonOne start = Ui.Button("New", panel, null, "New game").gameObject.AddComponent<ButtonOne>();
        ButtonOne load = Ui.Button("Load", panel, null, "Load").gameObject.AddComponent<ButtonOne>();
        ButtonOne exit = Ui.Button("Exit", panel, null, "Exit").gameObject.AddComponent<ButtonOne>();
        // The New button carries both ButtonOne and ButtonBackAdventure, whose nameLevel is set to
        // "Map".
        ButtonBackAdventure toMap = start.gameObject.AddComponent<ButtonBackAdventure>();
        toMap.nameLevel = "Map";
        // Click listeners run in the order they are added, so PressNewButton runs before
        // toMap.Action.
        start.GetComponent<Button>().onClick.AddListener(start.PressNewButton);
        start.GetComponent<Button>().onClick.AddListener(toMap.Action);
        load.GetComponent<Button>().onClick.AddListener(load.LoadData);
        exit.GetComponent<Button>().onClick.AddListener(exit.ExitGame);
        // Each button gets the same coverer and a disabler list of all three buttons, itself
        // included; a new array is built per button, so the contents match but the array instances
        // differ.
        foreach (ButtonOne b in new[] { start, load, exit })
        {
            b.coverer = coverer;
            b.disablers = new[] { start.gameObject, load.gameObject, exit.gameObject };
        }
        root.SetActive(true);
    }

    /// <summary>
    /// Assembles the map under one root in dependency order: managers and the world first, then the
    /// player and fog settings that reference them, then the HUD windows that bind to world
    /// objects, and ProfileData last; the root is set active only at the very end.
    /// </summary>
    public static void BuildMap()
    {
        GameObject root = Ui.Obj("Map", null, false);
        Transform r = root.transform;
        // Prefabs holds the row and card templates that the bag and trade windows point to as
        // their item and character templates.
        Transform prefabs = Ui.Obj("Prefabs", r, false).transform;

        Camera cam = Ui.Add<Camera>("MainCamera", r);
        cam.tag = "MainCamera";
        // The camera sits 50 units above the origin, turned 90 degrees about X so it looks
        // straight down on the XZ plane; orthographicSize 10 is half the view height, so 20 world
        // units fit top to bottom.
        cam.orthographic = true;
        cam.orthographicSize = 10f;
        cam.transform.position = new Vector3(0f, 50f, 0f);
        cam.transform.eulerAngles = new Vector3(90f, 0f, 0f);

        Ui.Add<ProfileEvents>("ProfileEvents", r);
        Ui.Add<CharacterContainer>("CharacterContainer", r);
        Ui.Add<ItemsContainer>("ItemsContainer", r);
        Ui.Add<GameDataContainer>("GameDataContainer", r);
        Ui.Add<CharInfoManager>("CharInfoManager", r);
        Ui.Add<SoundController>("SoundController", r);
        Fungus.Flowchart story = Ui.Add<Fungus.Flowchart>("MapStory", r);
        story.storyPath = "Stories/Map";
        eMachine machine = Ui.Add<eMachine>("eMachine", r);
        machine.clicker = Ui.Obj("Clicker", r, false);

        // Resources.Load returns null if "Map/World" is missing, and Instantiate then throws, so
        // everything after this depends on that asset.
        GameObject world = Object.Instantiate(Resources.Load<GameObject>("Map/World"), r);
        Player player = Ui.Add<Player>("Player", r);
        // The player starts at (-5, 0, -5), the same point as SpotHome below.
        player.transform.position = new Vector3(-5f, 0f, -5f);
        player.gameObject.AddComponent<NavMeshAgent>();
        // adventureData is read, not created, here, so it must already be non-null when the Player
        // component is added.
        AdventureData adventure = player.adventureData;
        adventure.lmType = LMType.Land;
        // fogLayer and regionLayer become the masks 512 and 1024, while fogLayerIgnore and lmLayer
        // both get the Ground mask 256.
        adventure.fogLayer = 1 << Fog;
        adventure.fogLayerIgnore = 1 << Ground;
        adventure.lmLayer = 1 << Ground;
        adventure.regionLayer = 1 << Region;
        adventure.EMCH = machine;
        GameObject model = Ui.Obj("World_Slayer_M", player.transform);
        model.AddComponent<Animator>();
        SlayerMap slayer = model.AddComponent<SlayerMap>();
        slayer.thePlayer = player;
        // The search includes inactive children (true); if the world has no FogController the
        // result is null and the next line throws. Its masks match the player's: layer 512,
        // terrainLayer 256.
        FogController fog = world.GetComponentInChildren<FogController>(true);
        fog.player = player.transform;
        fog.layer = 1 << Fog;
        fog.terrainLayer = 1 << Ground;
        // Points on the map a tap can aim at (click NAME taps the ground under them).
        Ui.Obj("SpotHome", r).transform.position = new Vector3(-5f, 0f, -5f);
        Ui.Obj("SpotEast", r).transform.position = new Vector3(5f, 0f, -5f);
        // SpotHill is the only spot raised above y = 0, at height 2.
        Ui.Obj("SpotHill", r).transform.position = new Vector3(7f, 2f, 7f);
        Ui.Obj("SpotLake", r).transform.position = new Vector3(-6f, 0f, 7f);
        Ui.Obj("SpotRoad", r).transform.position = new Vector3(-1f, 0f, 1f);

        Transform hud = Ui.Obj("HUD", r).transform;
        UIGame game = Ui.Add<UIGame>("Purse", hud);
        game.textMoney = Ui.Text("Money", game.transform);
        game.textCorruption = Ui.Text("Corruption", game.transform);
        AdventureUIManager regionUi = Ui.Add<AdventureUIManager>("RegionPanel", hud);
        // regionData must already exist on AdventureUIManager; only its two Text fields are filled
        // here.
        regionUi.regionData.textRegionName = Ui.Text("Region", regionUi.transform);
        regionUi.regionData.textRegionInfo = Ui.Text("RegionInfo", regionUi.transform);
        Ui.Text("Hint", hud).gameObject.AddComponent<m_updater>();

        ButtonPlayStop playStop = Ui.Button("PlayStop", hud, null).gameObject.AddComponent<ButtonPlayStop>();
        playStop.GetComponent<Button>().onClick.AddListener(playStop.Action);
        // The play/stop button takes its Image from its own object and swaps between the two
        // loaded sprites; slayer.iindicator then links the player model to this button.
        playStop.buttonIcon = playStop.GetComponent<Image>();
        playStop.playIcon = Resources.Load<Sprite>("Icons/play");
        playStop.stopIcon = Resources.Load<Sprite>("Icons/stop");
        slayer.iindicator = playStop;

        ExitDemoButton exitDemo = Ui.Button("ExitDemo", hud, null, "Exit").gameObject.AddComponent<ExitDemoButton>();
        exitDemo.GetComponent<Button>().onClick.AddListener(exitDemo.LoadExitDemoButton);
        // Only ExitDemoPanel ties the panel to the Exit button's component; the Yes and No buttons
        // call ExitDemoYes and ExitDemoNo directly.
        exitDemo.ExitDemoPanel = Ui.Obj("ExitDemoPanel", hud, false);
        Ui.Text("ExitQuestion", exitDemo.ExitDemoPanel.transform, "Leave the demo?");
        Ui.Button("ExitYes", exitDemo.ExitDemoPanel.transform, exitDemo.ExitDemoYes, "Yes");
        Ui.Button("ExitNo", exitDemo.ExitDemoPanel.transform, exitDemo.ExitDemoNo, "No");

        // The file menu is built first so that the Files button below can bind files.Init as its
        // click handler.
        UIFileController files = BuildFiles(hud);
        // The save menu button hides itself while saving is off (a new game started from the title).
        Ui.Button("Files", hud, files.Init, "Save / Load").gameObject.AddComponent<ButtonOne>().SaveLoads = true;

        // Transform.Find with a plain name looks only at direct children of the world instance, so
        // Town and Stranger must be top-level children; a missing one makes GetComponent throw on
        // null.
        PlaceObject town = world.transform.Find("Town").GetComponent<PlaceObject>();
        town.button = Ui.Button("TownButton", hud, null, "Enter the town").gameObject.AddComponent<ButtonPlaceObject>();
        town.button.GetComponent<Button>().onClick.AddListener(town.button.Action);
        EventObject stranger = world.transform.Find("Stranger").GetComponent<EventObject>();
        stranger.eventWin = Ui.Obj("StrangerWin", hud, false);
        Ui.Text("StrangerSays", stranger.eventWin.transform, "A hooded woman steps onto the road: \"That sword was my sister's.\"");
        Ui.Button("Listen", stranger.eventWin.transform, stranger.CallYes, "Listen to her");
        // Listen calls stranger.CallYes, and onYes gets a listener that runs the block named
        // "Stranger" in the MapStory flowchart.
        stranger.onYes.AddListener(() => story.ExecuteBlock("Stranger"));

        BuildBag(hud, prefabs);
        // The trader is searched among the world's children, inactive ones included.
        BuildTown(hud, prefabs, town, world.GetComponentInChildren<Trader>(true));
        BuildLogbook(hud, prefabs);

        // Last, so that its Awake (the Map mode's start-up) finds every other object in place.
        ProfileData profile = Ui.Add<ProfileData>("ProfileData", r);
        profile.globalVars = Resources.Load<GlobalVariables>("ScriptableObjects/GlobalVariables");
        root.SetActive(true);
    }

    /// <summary>
    /// Builds the file menu with three pages: the slot list with Load, Save and Close, the save
    /// page and the load page; the Load, Save and Back buttons move between pages through
    /// UIFileController's methods.
    /// </summary>
    static UIFileController BuildFiles(Transform hud)
    {
        UIFileController files = Ui.Add<UIFileController>("FileMenu", hud, false);
        Transform f = files.transform;
        files.normalColor = Color.white;
        files.selectColor = Color.yellow;
        files.autoNormalColor = Color.gray;
        files.autoSelectColor = Color.green;
        files.mainMenu = Ui.Obj("SlotList", f);
        Transform m = files.mainMenu.transform;
        files.autoSave = SaveSlot("AutoSave", m, -1, true);
        // files.slots is filled by index, not created, so it must already hold at least five
        // entries; i = 0 gives Slot1 with index 0, and the autosave's index -1 stays outside the
        // numbered range 0 to 4.
        for (int i = 0; i < 5; i++)
        {
            files.slots[i] = SaveSlot("Slot" + (i + 1), m, i, false);
        }
        files.buttonLoad = Ui.Button("FileLoad", m, files.OpenLoadMenu, "Load");
        files.buttonSave = Ui.Button("FileSave", m, files.OpenSaveMenu, "Save");
        Ui.Button("FileClose", m, files.Close, "Close");

        files.saveMenu = Ui.Obj("SaveMenu", f, false);
        Transform s = files.saveMenu.transform;
        // Both save-page views are given index 0; nothing here sets them per slot.
        files.saveSlots = new[] { SaveSlot("SavedNow", s, 0, false), SaveSlot("SaveWouldBe", s, 0, false) };
        Ui.Button("Rewrite", s, files.ReWriteSlot, "Save here");
        Ui.Button("SaveBack", s, files.OpenMainMenu, "Back");

        files.loadMenu = Ui.Obj("LoadMenu", f, false);
        Transform l = files.loadMenu.transform;
        files.loadSlot = SaveSlot("ToLoad", l, 0, false);
        Ui.Button("LoadConfirm", l, files.LoadSave, "Load this");
        Ui.Button("LoadBack", l, files.OpenMainMenu, "Back");
        return files;
    }

    /// <summary>
    /// Gives one slot view its index, its autosave flag, an Image on the slot object itself and
    /// three Text fields fetched by field name; only non-autosave slots get a Label showing their
    /// object name, for example "Slot3".
    /// </summary>
    static UISaveSlot SaveSlot(string name, Transform parent, int index, bool autoSave)
    {
        UISaveSlot slot = Ui.Add<UISaveSlot>(name, parent);
        slot.index = index;
        slot.autoSaveSlot = autoSave;
        slot.image = slot.gameObject.AddComponent<Image>();
        if (!autoSave) Ui.Text("Label", slot.transform, name);
        slot.textPlaceDate = Ui.Field<Text>(slot, "textPlaceDate");
        slot.textCorruption = Ui.Field<Text>(slot, "textCorruption");
        slot.textGameType = Ui.Field<Text>(slot, "textGameType");
        return slot;
    }
}

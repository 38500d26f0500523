// The main scene's grind zone and battle: sectors, the battle stage, fighters' UI, the combat menu and the tutorial.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    const string BattleWeapons = "Rin/InvPrefabs/Weapons/Battle/";

    /// <summary>
    /// Wires the battle side of the main scene under the root r. It finds the eMachine and the
    /// transition, loads the machine's effect prefabs and sets up the fighters' animators. It then
    /// builds the grind zone and the BattleController with its stage, six slots and combat menu,
    /// and points the drill tutorial at them. The order of steps matters: the info panel must exist
    /// before the combat menu binds its Info button, and StageCentre must exist before Director
    /// looks it up.
    /// </summary>
    static void BuildBattle(Transform r, KOI koi, Transform prefabs)
    {
        // Transform.Find with a plain name searches only r's direct children. If a child is
        // missing, Find returns null and the GetComponent call throws.
        eMachine machine = r.Find("eMachine").GetComponent<eMachine>();
        WorldManager world = r.Find("WorldManager").GetComponent<WorldManager>();
        BattleTransition transition = r.Find("WorldTransition").GetComponent<BattleTransition>();
        // The "start_battle" clip of the non-grayscale battle load (RunAnim) starts the fight halfway.
        transition.GetComponent<Animator>().AddClipEvent("start_battle", 0.5f, "MakeABattle");
        Ui.Add<BuffManager>("BuffManager", r);
        machine.ClapDust = Resources.Load<GameObject>("Battle/Effects/clap_dust");
        machine.missEffect = Resources.Load<GameObject>("Battle/Effects/miss");
        machine.dustDefaultPrefab = Resources.Load<GameObject>("Battle/Effects/dust");
        machine.ts_prefab = Resources.Load<GameObject>("Battle/Effects/turn_circle");
        // This is built before BuildCombatMenu because that method binds
        // machine.infoPanel.OpenThis to the Info button. A null panel at that point would throw.
        machine.infoPanel = InfoPanel(prefabs);
        // Resources.LoadAll returns the prefab assets themselves, so the transitions and clip
        // events are added to those loaded prefabs rather than to scene instances.
        foreach (GameObject fighter in Resources.LoadAll<GameObject>("Battle/Fighters"))
            FighterClips(fighter.GetComponent<Animator>());

        BuildGrind(koi, transition, prefabs);

        BattleController battle = Ui.Add<BattleController>("Battle", r, false);
        Transform b = battle.transform;
        // The same controller is handed to KOI, to KOI's battle manager and to the eMachine, so
        // all three refer to one battle object.
        koi.bController = battle;
        koi.bManager.battleController = battle;
        machine.battler = battle;
        // Director finds this object by the name "StageCentre", so the two names must match.
        battle.stageCentre = Ui.Obj("StageCentre", b).transform;
        battle.victoryWin = Ui.Add<VictoryWinAppear>("VictoryWin", prefabs);
        battle.victoryWin.winFace = Ui.Add<Image>("winFace", battle.victoryWin.transform).gameObject;
        battle.victoryWin.winText = Ui.Text("winText", battle.victoryWin.transform, "Victory!").gameObject;
        machine.newChallenger = Ui.Text("newChallenger", b, "A new challenger!").gameObject;
        machine.newChallenger.SetActive(false);
        machine.upper_thing_text = Ui.Text("turnText", b);
        machine.upper_thing_anim = machine.upper_thing_text.gameObject.AddComponent<Animator>();
        // This runs after StageCentre is created because Director looks that object up by name
        // under b.
        machine.MrDirector = Director(b, machine);

        Transform huds = Ui.Obj("HUDs", b).transform;
        // One BuffItem template is built under prefabs and passed to all six slot HUDs as their
        // buff icon prefab.
        BuffItem buffIcon = Ui.Add<BuffItem>("Buff", prefabs);
        buffIcon.icon = buffIcon.gameObject.AddComponent<Image>();
        buffIcon.buffName = Ui.Text("buffName", buffIcon.transform);
        // Allies stand at x = -6 and foes at x = 6. The value z = 3*i - 3 spaces the three slots
        // at -3, 0 and 3; for example, Ally2 (i = 1) lands at (-6, 0, 0).
        for (int i = 0; i < 3; i++)
            battle.playerPositions.Add(Position("Ally" + (i + 1), b, huds, new Vector3(-6, 0, 3 * i - 3), buffIcon));
        for (int i = 0; i < 3; i++)
            battle.enemyPositions.Add(Position("Foe" + (i + 1), b, huds, new Vector3(6, 0, 3 * i - 3), buffIcon));
        CombatMenu menu = BuildCombatMenu(b, battle, machine);
        // The true argument makes GetComponentInChildren search inactive children too. If the
        // drill prefab holds no CombatTutorial, the next line throws.
        CombatTutorial tutorial = Resources.Load<GameObject>("Battle/Encounters/drill").GetComponentInChildren<CombatTutorial>(true);
        tutorial.combatMenuTutorial = menu.menuTutorial;
        tutorial.combatController = battle;
    }

    /// <summary>The grind zone's UI, its zone of two sectors and the team slots' texts.</summary>
    static void BuildGrind(KOI koi, BattleTransition transition, Transform prefabs)
    {
        GrindZone grind = koi.gZone;
        // The grind button starts a sector through the zone's own StartGrindSector.
        grind.GrindButton.onClick.AddListener(grind.StartGrindSector);
        Ui.Text("Label", grind.GrindButton.transform, "Grind");
        grind.RinBase = koi.rBase;
        grind.bTrans = transition;
        grind.defaultWeapon = Resources.Load<Weapon>(BattleWeapons + "cutlass");
        grind.gZoneRoot = Ui.Obj("gZoneRoot", grind.transform).transform;
        // The sector selector template is only a "(selected)" text, kept under prefabs.
        grind.SectorSelectorPrefab = Ui.Text("SectorSelector", prefabs, "(selected)").gameObject;
        NewGrindUI ui = Ui.Add<NewGrindUI>("gZoneUi", grind.transform);
        ui.stageWin = Ui.Obj("stageWin", ui.transform, false);
        ui.stageName = Ui.Text("stageName", ui.stageWin.transform);
        ui.progressSlider = Ui.Add<Slider>("progressSlider", ui.stageWin.transform);
        ui.completedThing = Ui.Text("completedThing", ui.stageWin.transform, "Sector cleared").gameObject;
        ui.outOfReach = Ui.Text("outOfReach", ui.stageWin.transform, "Out of reach").gameObject;
        ui.loadingText = Ui.Text("loadingText", ui.transform, "Searching...").gameObject;
        // The loading text starts hidden.
        ui.loadingText.SetActive(false);
        // The UI and the zone share one button object, so both point to the same control.
        ui.GrindButton = grind.GrindButton;
        grind.gZoneUi = ui;
        // Every team slot already on the grind zone gets its name, rank and weapon texts and its
        // two icons.
        foreach (GrindTeamSlot slot in grind.CurrentTeam)
        {
            slot.charName = Ui.Text("charName", slot.transform);
            slot.charRank = Ui.Text("charRank", slot.transform);
            slot.weaponIcon = Ui.Add<Image>("weaponIcon", slot.transform);
            slot.weaponText = Ui.Text("weaponText", slot.transform);
            slot.magtechIcon = Ui.Add<Image>("magtechIcon", slot.transform, false);
            // The magtech text is parented to the magtech icon, so in Unity's hierarchy it is
            // active only when the icon's object is active.
            slot.magtechText = Ui.Text("magtechText", slot.magtechIcon.transform);
        }

        // Leave closes the zone and its map and goes back to the ship (the zone shown saves first).
        grind.backButton = Ui.Button("Leave", ui.transform, () => grind.gZoneManager.BackToBase(), "Back to the ship");
        // This listener is added after the Leave action, so CloseGrind runs after BackToBase on
        // each click.
        grind.backButton.onClick.AddListener(grind.CloseGrind);
        // The zone prefab's buttons: each sector selects itself.
        GrindZoneManager zone = Resources.Load<GameObject>("Battle/Zones/coast").GetComponent<GrindZoneManager>();
        // Each sector must carry a Button. Otherwise GetComponent returns null and AddListener
        // throws.
        foreach (GrindSector sector in zone.sectorList)
            sector.GetComponent<Button>().onClick.AddListener(sector.SetThisActive);
        // The loaded coast prefab itself is what goes into gZoneList.
        grind.gZoneList.Add(zone);
    }

    /// <summary>A fighter's clip events: the markers its attack routines wait for (BattleHero.SetProgress).</summary>
    static void FighterClips(Animator anim)
    {
        // AnimID 0 leads to Idle and AnimID 777 leads to Victory.
        anim.AddTransition("AnimID", 0, "Idle");
        anim.AddTransition("AnimID", 777, "Victory");
        // Each Action state gets three markers: charge at 20%, shot at 40% and idle at 80% of its
        // clip. For example, AnimID 4 enters Action4, and SetProgress("shot") fires at 0.4 of that
        // clip.
        foreach (int id in new[] { 1, 3, 4, 5, 6 })
        {
            string state = "Action" + id;
            anim.AddTransition("AnimID", id, state);
            anim.AddClipEvent(state, 0.2f, "SetProgress", "charge");
            anim.AddClipEvent(state, 0.4f, "SetProgress", "shot");
            anim.AddClipEvent(state, 0.8f, "SetProgress", "idle");
        }
        // UseItem is reached with AnimID 7. Its markers fire at 30%, 60% and 90%.
        anim.AddTransition("AnimID", 7, "UseItem");
        anim.AddClipEvent("UseItem", 0.3f, "SetProgress", "item_effect");
        anim.AddClipEvent("UseItem", 0.6f, "SetProgress", "item_throw");
        anim.AddClipEvent("UseItem", 0.9f, "SetProgress", "idle");
        // The pain clip gets no AnimID transition here, only its two SetProgress markers.
        anim.AddClipEvent("9_base_pain", 0.1f, "SetProgress", "pain");
        anim.AddClipEvent("9_base_pain", 0.5f, "SetProgress", "idle");
    }

    /// <summary>A fighter slot on the stage (tap it to aim) and its HUD.</summary>
    static HeroPosition Position(string name, Transform stage, Transform huds, Vector3 at, BuffItem buffIcon)
    {
        HeroPosition position = Ui.Add<HeroPosition>(name, stage);
        position.transform.localPosition = at;
        // The slots are turned to face the centre. Negative x (allies) yields 90 degrees, so an
        // ally at x = -6 faces +x; foes at x = 6 yield -90 degrees.
        position.transform.localRotation = Quaternion.Euler(0, at.x < 0 ? 90 : -90, 0);
        // The box is a 1 x 2 x 1 collider that serves as the tap target for aiming at this slot.
        position.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        position.highlight = Ui.Obj("highlight", position.transform, false);
        HeroHUD hud = Ui.Add<HeroHUD>(name + "HUD", huds, false);
        hud.heroName = Ui.Text("heroName", hud.transform);
        hud.hpBar = Ui.Add<Image>("hpBar", hud.transform);
        hud.hpValue = Ui.Text("hp", hud.hpBar.transform);
        hud.epBar = Ui.Add<Image>("epBar", hud.transform);
        hud.epValue = Ui.Text("ep", hud.epBar.transform);
        hud.hitText = Ui.Text("hit", hud.transform);
        hud.selectedHighlight = Ui.Text("turn", hud.transform, "<< acting").gameObject;
        hud.targetMark = Ui.Text("target", hud.transform, "(target)").gameObject;
        hud.statMessage = Ui.Add<TextShower>("statMessage", hud.transform, false);
        hud.statMessage.whatMessage = Ui.Text("whatMessage", hud.statMessage.transform);
        hud.buffItems = Ui.Add<BuffItems>("buffs", hud.transform);
        hud.buffItems.buffItemPrefab = buffIcon;
        // The slot and its HUD reference each other, so each can reach the other.
        position.bindedHud = hud;
        hud.bindedHeroPosition = position;
        return position;
    }

    static CameraDirector Director(Transform battle, eMachine machine)
    {
        // GenSettings' 3D rig holds the director the game switches to (GenSettings.Reactivation).
        GameObject rig = machine.gen_setup.true_camera_3d;
        rig.SetActive(true);
        CameraDirector director = rig.GetComponent<CameraDirector>();
        director.StageCenter = battle.Find("StageCentre").gameObject;
        // Each of the three shot lists gets one more camera. The name uses the count before the
        // add, so an empty list gives Shot1 and a list already holding two cameras gives Shot3.
        foreach (List<Camera> shots in new[] { director.stagePreCams, director.actionPreCams, director.WinCams })
            shots.Add(Ui.Add<Camera>("Shot" + (shots.Count + 1), director.transform));
        // After the loop, actionPreCams holds at least one camera, so index 0 is valid. Both
        // cameraPlace and currentStageCam start at that first camera.
        director.cameraPlace = director.actionPreCams[0].transform;
        director.currentStageCam = director.cameraPlace;
        return director;
    }

    /// <summary>The player's battle controls, with the tutorial's arrows and its instructor.</summary>
    static CombatMenu BuildCombatMenu(Transform battle, BattleController controller, eMachine machine)
    {
        CombatMenu menu = Ui.Add<CombatMenu>("CombatMenu", battle);
        Transform m = menu.transform;
        machine.action_remover = menu.gameObject.AddComponent<Animator>();
        // One button is made per enum value, in declaration order, and each starts
        // non-interactable. The position of a container in ActionContainers therefore follows the
        // enum order, which the tutorial relies on further down.
        foreach (ActionContainer.Category category in System.Enum.GetValues(typeof(ActionContainer.Category)))
        {
            Button button = Ui.Button(category.ToString(), m, null);
            button.interactable = false;
            ActionContainer container = button.gameObject.AddComponent<ActionContainer>();
            container.category = category;
            container.button = button;
            button.onClick.AddListener(container.ShowActions);
            menu.ActionContainers.Add(container);
        }
        VPad pad = Ui.Add<VPad>("Pad", m);
        Animator padAnim = pad.gameObject.AddComponent<Animator>();
        // Show and Switch fill the buttons halfway through (EventSwitch), then the pad rests in Shown.
        padAnim.AddClipEvent("Show", 0.1f, "EventSwitch");
        padAnim.AddClipEvent("Switch", 0.1f, "EventSwitch");
        // The Active bool switches the pad: true moves it to Shown and false moves it to Hidden.
        padAnim.AddTransition("Active", true, "Shown");
        padAnim.AddTransition("Active", false, "Hidden");
        // The pad has six buttons, named Pad1 to Pad6. Each click runs the slot's ClickOnAction
        // first and then menu.ActionSelected, in the order the listeners are added.
        for (int i = 1; i <= 6; i++)
        {
            Button button = Ui.Button("Pad" + i, pad.transform, null);
            button.gameObject.AddComponent<Animator>();
            VPadButton slot = button.gameObject.AddComponent<VPadButton>();
            Transform face = Ui.Add<Image>("Text", button.transform).transform;
            slot.ActionText = Ui.Text("Label", face);
            button.onClick.AddListener(slot.ClickOnAction);
            button.onClick.AddListener(menu.ActionSelected);
            pad.VPadButtons.Add(slot);
        }
        pad.currenActionT = Ui.Text("currenActionT", pad.transform);
        menu.currentActionDescription = Ui.Text("actionDescription", pad.transform);
        menu.needStats = Ui.Text("needStats", pad.transform);
        menu.epCostInd = Ui.Text("epCost", pad.transform);
        menu.apCostInd = Ui.Text("apCost", pad.transform);
        pad.ActionDescAnim = menu.currentActionDescription.gameObject.AddComponent<Animator>();
        pad.ApplyActionButton = Ui.Button("DoIt", m, menu.ApplyAction, "Do it");
        pad.DoItAnim = pad.ApplyActionButton.gameObject.AddComponent<Animator>();
        pad.InfoDetailButton = Ui.Button("Info", m, machine.infoPanel.OpenThis, "Info");
        // The Info button starts non-interactable.
        pad.InfoDetailButton.interactable = false;
        pad.vBC = controller;
        menu.TheVPad = pad;
        Button defend = Ui.Button("Defend", m, menu.Defend, "Defend");
        Ui.Button("Auto", m, menu.SwitchAutoBattle, "Auto");
        menu.rnd_targ_textE = Ui.Text("targetText", m);
        machine.rnd_target = menu.rnd_targ_textE.gameObject.AddComponent<Animator>();
        machine.rnd_targ_help = Ui.Text("targetHelp", m);
        menu.raycastBlocker = Ui.Obj("raycastBlocker", m);
        // One mark is made per stage slot, giving three ally marks and three foe marks to match
        // the three positions per side.
        for (int i = 1; i <= 3; i++)
        {
            menu.playerMarks.Add(Ui.Obj("AllyMark" + i, m, false));
            menu.enemyMarks.Add(Ui.Obj("FoeMark" + i, m, false));
        }

        CombatMenuTutorial tutor = menu.gameObject.AddComponent<CombatMenuTutorial>();
        tutor.combatMenu = menu;
        tutor.weaponButton = menu.ActionContainers[0].button;
        // Indices 0 and 4 take the first and fifth categories in enum order. Fewer than five
        // categories would throw here.
        tutor.itemsButton = menu.ActionContainers[4].button;
        tutor.defendButton = defend;
        // Slot 0 is left null, so the four arrows added next sit at indices 1 to 4.
        tutor.arrows.Add(null);
        foreach (string arrow in new[] { "ArrowIndicators: ^ HP and EP", "ArrowActions: v your actions", "ArrowDoIt: > Do it", "ArrowEnemy: > the enemy" })
            tutor.arrows.Add(Arrow(arrow, m));
        tutor.hpHudArrow = Arrow("ArrowHP: < your HP", m);
        tutor.epHudArrow = Arrow("ArrowEP: < your EP", m);
        tutor.highlight = Arrow("Highlight: [ press here ]", m);
        menu.menuTutorial = tutor;
        // The character below is given this dialog through setSayDialog, and the dialog's name and
        // story texts are filled in first.
        Fungus.SayDialog say = Ui.Add<Fungus.SayDialog>("TutorDialog", m, false);
        say.nameText = Ui.Text("NameText", say.transform);
        say.storyText = Ui.Text("StoryText", say.transform);
        Fungus.Character sergeant = Ui.Add<Fungus.Character>("Sergeant Vane", m);
        sergeant.setSayDialog = say;
        return menu;
    }

    static GameObject Arrow(string nameAndText, Transform parent)
    {
        // The text is split at the first ": " only (a count of 2). For example, "ArrowDoIt: > Do
        // it" gives the name ArrowDoIt and the text "> Do it". A string without ": " yields one
        // part, and parts[1] throws.
        string[] parts = nameAndText.Split(new[] { ": " }, 2, System.StringSplitOptions.None);
        GameObject arrow = Ui.Text(parts[0], parent, parts[1]).gameObject;
        // Every arrow starts hidden.
        arrow.SetActive(false);
        return arrow;
    }

    /// <summary>The in-battle stat sheet of the active fighter (a prefab: Info opens a copy).</summary>
    static AllInfoPanel InfoPanel(Transform prefabs)
    {
        AllInfoPanel info = Ui.Add<AllInfoPanel>("InfoPanel", prefabs);
        Transform p = info.transform;
        info.anim = info.gameObject.AddComponent<Animator>();
        // The Hide clip calls CloseThis at 30% of its length.
        info.anim.AddClipEvent("Hide", 0.3f, "CloseThis");
        // Ui.Field is passed the member name as a string, so each name must match an AllInfoPanel
        // member exactly.
        foreach (string field in new[] { "charName", "hpShow", "epShow", "strVal", "dexVal", "perVal", "mndVal", "wilVal", "lckVal",
            "accVal", "evaVal", "defVal", "dmgVal", "techVal", "magVal", "spdVal", "WeaponName", "MagTechName", "descInfo" })
            Ui.Field<Text>(info, field);
        Ui.Field<Image>(info, "charFace");
        Ui.Field<Image>(info, "MagTechIcon");
        info.buffList = Ui.Field<BuffItems>(info, "buffList");
        // These are the colours for a stat shown at its normal value, raised and lowered.
        info.valNormal = Color.white;
        info.valUp = Color.green;
        info.valDown = Color.red;
        info.YellowCam = Ui.Add<Camera>("YellowCam", prefabs);
        info.actionsRoot = Ui.Obj("actionsRoot", p).transform;
        LittleHelperWin slot = Ui.Add<LittleHelperWin>("ActionSlot", prefabs);
        foreach (string field in new[] { "title", "desc_category", "subtitle", "desc_detail", "Req_text", "Add_text", "ReqHint" })
            Ui.Field<Text>(slot, field);
        info.ActionSlotPrefab = slot;
        // These buttons go through AllInfoPanel.Instance rather than info, so they act on
        // whichever panel is Instance when clicked. Indices 0, 1 and 2 select weapon, magic/tech
        // and skill.
        info.WeaponBtn = Ui.Button("WeaponActions", p, () => AllInfoPanel.Instance.SetCategory(0), "Weapon");
        info.MagTechBtn = Ui.Button("MagTechActions", p, () => AllInfoPanel.Instance.SetCategory(1), "Magic/Tech");
        info.SkillBtn = Ui.Button("SkillActions", p, () => AllInfoPanel.Instance.SetCategory(2), "Skill");
        foreach (Button button in new[] { info.WeaponBtn, info.MagTechBtn, info.SkillBtn })
            button.gameObject.AddComponent<Animator>();
        Ui.Button("Back", p, info.BackButton, "Back");
        return info;
    }

}

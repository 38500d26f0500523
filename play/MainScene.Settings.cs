// The main scene's language, settings, promo codes, purchases and hints.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// This step runs after BuildMenu, BuildWorldUi and BuildGameMenu. It needs the BeginMenu
    /// child, world.WorldMessageWindow, koi.ultimateMenu and (in BuildShops) koi.AdsWin, which
    /// those steps create.
    /// </summary>
    static void BuildSettings(Transform r, KOI koi, Transform prefabs)
    {
        // Transform.Find matches direct children of r by exact name, so these strings must stay
        // equal to the names Build gives those objects.
        WorldManager world = r.Find("WorldManager").GetComponent<WorldManager>();
        eMachine machine = r.Find("eMachine").GetComponent<eMachine>();
        NewSettings settings = r.Find("NewSettings").GetComponent<NewSettings>();
        r.Find("SoundController").GetComponent<SoundController>().clips.Add(Resources.Load<AudioClip>("Sounds/hint"));
        WorldErrorWindow message = world.WorldMessageWindow;
        // Two clips are appended to the message window's SoundPlayer in order: "info", then
        // "info_good".
        message.GetComponent<SoundPlayer>().sounds.Add(Resources.Load<AudioClip>("Sounds/info"));
        message.GetComponent<SoundPlayer>().sounds.Add(Resources.Load<AudioClip>("Sounds/info_good"));
        // MessageTypes is replaced by a new list first, so exactly three types exist afterwards:
        // red, gray and green, in that index order. All three use white text and the same emoji
        // sprite.
        message.MessageTypes = new List<messageData>();
        foreach (Color bg in new[] { Color.red, Color.gray, Color.green })
            message.MessageTypes.Add(new messageData { bgColor = bg, textColor = Color.white, theEmoji = Resources.Load<Sprite>("Icons/emoji") });

        BeginMenu begin = r.Find("BeginMenu").GetComponent<BeginMenu>();
        // The begin menu's settings window gets a full settings panel. Its Close button and the
        // menu's Settings button just switch that window's active state.
        SettingsPanel(begin.SettingsWin.transform, settings, koi.theLocChanger);
        Ui.Button("CloseSettings", begin.SettingsWin.transform, () => begin.SettingsWin.SetActive(false), "Close");
        Ui.Button("Settings", begin.transform, () => begin.SettingsWin.SetActive(true), "Settings");

        // The game menu's settings panel: the same view, the battle camera and video, promo codes.
        UltimateMenuController menu = koi.ultimateMenu;
        menu.Setup = Ui.Obj("Setup", menu.transform, false);
        Transform s = menu.Setup.transform;
        // A second SettingsPanel call on another transform adds a separate QuickSetup and its own
        // buttons. Both panels drive the same NewSettings and LocChanger, so a change in one
        // affects the other.
        SettingsPanel(s, settings, koi.theLocChanger);
        PromoCodeActivator promo = s.gameObject.AddComponent<PromoCodeActivator>();
        promo.pManager = Ui.Add<PromoCodeManager>("PromoCodeWin", prefabs);
        promo.pManager.codeEnter = Ui.Input("PromoInput", promo.pManager.transform, null);
        Ui.Button("PromoOk", promo.pManager.transform, promo.pManager.EnterTheCode, "OK");
        Ui.Button("PromoCode", s, promo.ActivatePCM, "Promo code");
        BuildBattleSetup(s, r, machine);
        // Count is read before the Add, so panel holds the index Setup is about to take. With only
        // the two panels BuildGameMenu listed, it would be 2.
        int panel = menu.allPanels.Count;
        menu.allPanels.Add(menu.Setup);
        TutorialWin hint = Ui.Add<TutorialWin>("SettingsHint", prefabs);
        hint.the_strigger = "hint_settings";
        Ui.Text("HintText", hint.transform, "Settings are kept with your saved game.");
        Ui.Button("GotIt", hint.transform, hint.CloseAndSave, "Got it");
        // When clicked, the button calls ShowPanel(panel) first and then the hint's CreateHint, in
        // the order the listeners were added.
        Button open = Ui.Button("Settings", menu.transform, () => menu.ShowPanel(panel), "Settings");
        open.onClick.AddListener(hint.CreateHint);

        BuildShops(r, koi, prefabs);

        EarlyAccessWin notice = Ui.Add<EarlyAccessWin>("EarlyAccessWin", r, false);
        Ui.Text("EarlyAccessText", notice.transform, "What's new: this update brings new settings and languages.");
        InSceneUI sayThanks = notice.gameObject.AddComponent<InSceneUI>();
        // OK first hides the notice and then sends the thank-you message through the InSceneUI on
        // the same object.
        Button ok = Ui.Button("CloseNotice", notice.transform, () => notice.ShowHideThis(false), "OK");
        ok.onClick.AddListener(() => sayThanks.SendGoodMessage("Thank you for playing the early access!"));
        koi.EAW = notice;
    }

    /// <summary>Sound, music and quality (QuickSetup is the view) and the language buttons; labels by I2 terms.</summary>
    static void SettingsPanel(Transform w, NewSettings settings, LocChanger loc)
    {
        // QuickSetup is added to the panel's own object. The fields set below give it the off
        // markers, the quality buttons and their on/off colors.
        QuickSetup view = w.gameObject.AddComponent<QuickSetup>();
        I2Label(Ui.Text("SettingsTitle", w), "Settings");
        // Passing true to GetComponentInChildren finds the button's caption Text even if it is
        // inactive, and that Text gets the I2 term.
        I2Label(Ui.Button("Sound", w, settings.SwitchSound, "Sound").GetComponentInChildren<Text>(true), "Sound");
        view.SoundOff = Ui.Text("SoundOff", w, "Sound is off").gameObject;
        I2Label(Ui.Button("Music", w, settings.SwitchMusic, "Music").GetComponentInChildren<Text>(true), "Music");
        view.MusicOff = Ui.Text("MusicOff", w, "Music is off").gameObject;
        I2Label(Ui.Text("QualityLabel", w), "Quality");
        view.QualityButtons = new List<Image>();
        for (int q = 1; q <= 4; q++)
        {
            // Each pass copies the loop value into its own local, so button Quality2 passes 2.
            // Without the copy, all four buttons would pass 5.
            int quality = q;
            // QualityButtons holds the buttons' Images in order, so index 0 is quality 1 and index
            // 3 is quality 4.
            view.QualityButtons.Add(Ui.Button("Quality" + q, w, () => settings.SetCurrentQ(quality), q.ToString()).GetComponent<Image>());
        }
        view.ButtonOn = Color.yellow;
        view.ButtonOff = Color.gray;
        I2Label(Ui.Text("LanguageLabel", w), "Language");
        // The language is passed to ChangeAllLoc by name. "Español" is only the caption, and
        // "Spanish" is the value used.
        Ui.Button("English", w, () => loc.ChangeAllLoc("English"), "English");
        Ui.Button("Spanish", w, () => loc.ChangeAllLoc("Spanish"), "Español");
    }

    static void I2Label(Text label, string term)
    {
        // The I2 Localize component looks up the text by this term instead of using the string the
        // Text was created with.
        label.gameObject.AddComponent<I2.Loc.Localize>().Term = term;
    }

    /// <summary>The battle camera and video choices (GenSettings over ProfileData's global variables) and their camera rigs.</summary>
    static void BuildBattleSetup(Transform s, Transform r, eMachine machine)
    {
        // ProfileData is parented to r, holds the GlobalVariables asset, and is the object
        // eMachine reaches through global_mechanizm.
        ProfileData profile = Ui.Add<ProfileData>("ProfileData", r);
        profile.globalVars = Resources.Load<GlobalVariables>("ScriptableObjects/GlobalVariables");
        machine.global_mechanizm = profile;
        GenSettings gen = Ui.Add<GenSettings>("BattleSetup", s);
        Transform g = gen.transform;
        // GenSettings and eMachine refer to each other: gen.EMCH here and machine.gen_setup on the
        // next line.
        gen.EMCH = machine;
        machine.gen_setup = gen;
        gen.desc_Text = Ui.Field<Text>(gen, "desc_Text");
        gen.option_Classic = Ui.Button("ClassicCam", g, gen.SetClassicCam, "Classic camera").GetComponent<Image>();
        gen.option_Action = Ui.Button("ActionCam", g, gen.Set3DCam, "Action camera").GetComponent<Image>();
        gen.video_Simple = Ui.Button("VideoLow", g, gen.SetSimpleVideo, "Low").GetComponent<Image>();
        gen.video_Medium = Ui.Button("VideoMedium", g, gen.SetMedVideo, "Medium").GetComponent<Image>();
        gen.video_Best = Ui.Button("VideoHigh", g, gen.SetHighVideo, "High").GetComponent<Image>();
        gen.v_details_buttons = new List<Image>();
        gen.v_lights_buttons = new List<Image>();
        for (int i = 0; i < 3; i++)
        {
            // Each level is copied per pass, so Detail1 and Light1 both pass 1. Levels run from 0
            // to 2, unlike the 1-based quality buttons.
            int level = i;
            gen.v_details_buttons.Add(Ui.Button("Detail" + i, g, () => gen.SetDetailLevel(level), "Detail " + i).GetComponent<Image>());
            gen.v_lights_buttons.Add(Ui.Button("Light" + i, g, () => gen.SetLightLevel(level), "Light " + i).GetComponent<Image>());
        }
        // The captions start as "1080p" and "Fast". The fields keep the caption Text, not the
        // Button.
        gen.resSwitch_text = Ui.Button("Resolution", g, gen.ChangeSysDef, "1080p").GetComponentInChildren<Text>(true);
        gen.v_q_text = Ui.Button("SystemQuality", g, gen.ChangeSysQ, "Fast").GetComponentInChildren<Text>(true);

        Transform cams = Ui.Obj("BattleCameras", r).transform;
        // The 2D battle camera is built inline with CameraQuality. The two 3D rigs from Rig3D use
        // QuickQuality and a CameraDirector instead.
        gen.true_camera_2d = Ui.Obj("BattleCam2D", cams, false);
        gen.true_camera_2d.AddComponent<Camera>();
        gen.true_camera_2d.AddComponent<FxPro>();
        gen.true_camera_2d.AddComponent<CameraQuality>();
        gen.true_camera_3d = Rig3D("BattleCam3D", cams, machine);
        gen.true_camera_3dmobile = Rig3D("BattleCam3DMobile", cams, machine);
        IndicatorSwitcher indicators = g.gameObject.AddComponent<IndicatorSwitcher>();
        // The indicator switcher only targets the BattleCam3D rig's camera, not the mobile rig's.
        indicators.cameraToChange = gen.true_camera_3d.GetComponent<Camera>();
        Ui.Button("Indicators", g, indicators.SwitchIndicators, "Indicators");
    }

    static GameObject Rig3D(string name, Transform parent, eMachine machine)
    {
        GameObject rig = Ui.Obj(name, parent, false);
        rig.AddComponent<Camera>();
        rig.AddComponent<FxPro>();
        rig.AddComponent<QuickQuality>();
        // Each rig's CameraDirector gets the eMachine and its own CameraPlace child transform.
        CameraDirector director = rig.AddComponent<CameraDirector>();
        director.EMCH = machine;
        director.cameraPlace = Ui.Obj("CameraPlace", rig.transform).transform;
        return rig;
    }

    /// <summary>The real-money shop (emulator store, billing stand-in, nothing bought) and the ad break's button.</summary>
    static void BuildShops(Transform r, KOI koi, Transform prefabs)
    {
        PayManager pay = Ui.Add<PayManager>("PayManager", r);
        // The PayManager is set to the EMULATOR store. "token1" and "token2" are listed as auto
        // purchases, and "char_vesna" as the other purchase.
        pay.currentStore = StoreTypes.EMULATOR;
        pay.autoPurchases = new List<string> { "token1", "token2" };
        // "char_vesna" is the same string as the crew pack's keycode below, which ties the pack to
        // this purchase id.
        pay.otherPurchases = new List<string> { "char_vesna" };
        Ui.Add<EmulatorStore>("EmulatorStore", r);
        Ui.Add<InappSystem>("InappSystem", r);

        // The shop is built under the prefabs container. PayManager holds its GameObject as
        // TheRealShopPrefab.
        RealShop shop = Ui.Add<RealShop>("RealShop", prefabs);
        worlditem_game game = Ui.Add<worlditem_game>("FullGame", shop.transform);
        Ui.Text("FullGameText", game.transform, "The full game: no ads, no waiting to wake up");
        game.priceReplacer = Ui.Text("GamePrice", game.transform);
        game.BuyItemButton = Ui.Button("BuyGame", game.transform, game.BuyThisItem, "Buy");
        WorldItem pack = Ui.Add<WorldItem>("CrewPack", shop.transform);
        Ui.Text("CrewPackText", pack.transform, "Vesna, a 4-star ice duelist, joins your crew");
        pack.keycode = "char_vesna";
        pack.ImportChar = Resources.Load<Character>("Rin/Premium/vesna");
        // These are the imported character's card values: 4 stars, the DEX stat and the ICE
        // element.
        pack.Stars = 4;
        pack.Stat = theStat.DEX;
        pack.Elem = theElement.ICE;
        pack.BuyButton = Ui.Button("BuyCrewPack", pack.transform, pack.ImportTheChar, "Get");
        Ui.Button("CloseShop", shop.transform, shop.CloseThis, "Close");
        pay.TheRealShopPrefab = shop.gameObject;

        Ui.Button("Store", koi.ultimateMenu.transform, pay.LoadShop, "Store");

        // The ad button first calls ShowCommercialBreak and then CloseThis on the same ads window.
        Button watch = Ui.Button("WatchAdBreak", koi.AdsWin.transform, koi.AdsWin.ShowCommercialBreak, "Watch the ad");
        watch.onClick.AddListener(koi.AdsWin.CloseThis);
    }
}

/*
 * Tests the settings panel from the main menu and from the in-game menu: language, sound, music,
 * quality and battle setup, promo codes, the store, ad breaks and one-time hints and notices.
 * InGameSettings opens the panel inside the room. SleepAndWake sleeps and wakes with the ad, which
 * the tests use as the save point before a fresh main Session checks what was kept. Each test
 * starts from a save written by GameDir.SaveAGame or from StoryTests.FirstEvent.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    /// <summary>From the main menu into the room, the game menu's settings panel open and its first hint closed.</summary>
    static Session InGameSettings()
    {
        Session s = new Session("main");
        foreach (string c in new[] { "click Continue", "click Menu", "click Settings", "click GotIt" })
            s.Do(c);
        return s;
    }

    /// <summary>Sleeps (a tired player) and wakes with the ad: the wake-up is a save.</summary>
    static void SleepAndWake(Session s)
    {
        // Energy 9 keeps the bed from refusing; SleepIsRefusedWithFullEnergy shows that 10 is
        // turned away.
        SaveLoad.Energy = 9;
        foreach (string c in new[] { "click Cabin", "click Bed", "click Yes", "wait 1", "click WatchAd" })
            s.Do(c);
    }

    [Fact]
    public void SpanishSwitchesLabelsStoryAndGameTextsAndStaysWithTheSave()
    {
        using (new GameDir())
        {
            // The bosun trigger and trust open the town events used below, and energy 9 lets the
            // bed accept.
            GameDir.SaveAGame(() => { SaveLoad.Instance.sTriggers.Add("talked_bosun"); WorldManager.Instance.ChangeGlobalSnum("trust", 2, true); SaveLoad.Energy = 9; });
            Session s = new Session("main");
            s.Do("click Settings");
            Assert.Contains("+       LanguageLabel: Idioma", s.Do("click Spanish"));
            foreach (string c in new[] { "click Continue", "click LeaveCabin", "wait 1", "click Gossip" })
                s.Do(c);
            Assert.Contains("StoryText: Dicen que los piratas esperan más allá del arrecife.", s.Screen());
            s.Do("click TownDialog");
            s.Do("click TownDialog");
            s.Do("click Cabin");
            s.Do("click Bed");
            s.Do("click Yes");
            s.Do("wait 1");
            // The sleep timer text follows the language too.
            Assert.Contains("timeUntilAwake: Despiertas en 0:14:", s.Screen());
            s.Do("click WatchAd");

            s = new Session("main");
            s.Do("click Settings");
            Assert.Contains("SettingsTitle: Ajustes", s.Screen());
            // The fresh session must still be in Spanish, so the language choice was saved with
            // the wake-up.
            Assert.Equal("Spanish", LocModule.Lm.db.languageName);
            Assert.Contains("+       SettingsTitle: Settings", s.Do("click English"));
            Assert.Equal("English", LocModule.Lm.db.languageName);
            // Switching back stores English in the save's gameLanguage as well as the loaded
            // database.
            Assert.Equal("English", SaveLoad.Instance.gameLanguage);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SoundMusicAndQualityAreShownAndSavedAndTheBattleSetupGoesToTheGlobalVariables()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame(() => SaveLoad.QualityX = 7);
            Session s = InGameSettings();
            // The saved quality of 7 reads back as 2 once the settings panel opens.
            Assert.Equal(2, SaveLoad.QualityX);
            Assert.Contains("+       SoundOff: Sound is off", s.Do("click Sound"));
            Assert.Contains("+       MusicOff: Music is off", s.Do("click Music"));
            Assert.True(MusicController.Instance.source.mute);
            s.Do("click Quality4");
            // Quality4 is button index 3; the chosen button is marked yellow.
            Assert.Equal(Color.yellow, QuickSetup.Instance.QualityButtons[3].color);
            Assert.Contains("+         desc_Text: A dynamic 3D camera that ofter changes angles.", s.Do("click ActionCam"));
            s.Do("click VideoLow");
            GlobalVariables.Vars vars = eMachine.Instance.global_mechanizm.globalVars.vars;
            Assert.False(vars.GetVar("setup_classic_cam").vBool);
            // ActionCam turns setup_classic_cam off and VideoLow sets setup_quality_id to 0 in the
            // global variables.
            Assert.Equal(0, vars.GetVar("setup_quality_id").vInt);
            Assert.True(GameObject.Find("BattleCam3D") != null);
            // The director in use must be the CameraDirector on BattleCam3D.
            Assert.Same(GameObject.Find("BattleCam3D").GetComponent<CameraDirector>(), eMachine.Instance.MrDirector);
            SleepAndWake(s);

            s = new Session("main");
            Assert.Contains("SoundOff: Sound is off", s.Do("click Settings"));
            Assert.Contains("MusicOff: Music is off", s.Screen());
            Assert.Equal(4, SaveLoad.QualityX);
            // After the reload quality 4 is still chosen: its button is yellow and an unchosen one
            // gray.
            Assert.Equal(Color.gray, QuickSetup.Instance.QualityButtons[1].color);
            Assert.Equal(Color.yellow, QuickSetup.Instance.QualityButtons[3].color);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>
    /// Enters a promo code through its dialog and returns the screen change from OK.
    /// </summary>
    static string Code(Session s, string code)
    {
        s.Do("click PromoCode");
        s.Do("type PromoInput " + code);
        return s.Do("click PromoOk");
    }

    [Fact]
    public void PioneerGivesTokensOncePerGameAndOtherCodesNothing()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame();
            Session s = InGameSettings();
            int tokens = SaveLoad.Tokens;
            Assert.Contains("theText: Promocode applied! (+150 ITC)", Code(s, "PIONEER"));
            Assert.Contains("theText: Promocode already used in this game.", Code(s, "PIONEER"));
            // Codes match case-sensitively: lowercase pioneer does nothing and the repeated
            // PIONEER is refused, so tokens rise by 150 only once.
            Assert.Contains("theText: Nothing happened...", Code(s, "pioneer"));
            Assert.Equal(tokens + 150, SaveLoad.Tokens);
            Assert.DoesNotContain("[PromoInput", s.Screen());
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheShopRefusesUnpaidPurchasesAndAnAdBreakShowsAfterItsInterval()
    {
        using (new GameDir())
        {
            Session s = StoryTests.FirstEvent();
            // The long wait lets the ad break's interval pass; the break shows after the event's
            // Exit.
            foreach (string c in new[] { "click SayDialog", "click SayDialog", "click SayDialog", "click Refuse", "click SayDialog", "wait 100", "click SayDialog", "click Exit" })
                s.Do(c);
            string shown = s.Do("wait 2");
            Assert.Contains("+     hintText: Thank you for supporting the game!", shown);
            Assert.Contains("+     <WatchAdBreak>", shown);
            Assert.Contains("-     <WatchAdBreak>", s.Do("click WatchAdBreak"));

            s.Do("click Menu");
            // The store shows no price and purchases don't go through: BuyGame stays enabled, the
            // game isn't owned and char_vesna is unused.
            Assert.Contains("+         GamePrice: N/A", s.Do("click Store"));
            s.Do("click BuyGame");
            s.Do("click BuyCrewPack");
            Assert.Contains("<BuyGame>\n", s.Screen());
            Assert.False(SaveLoad.GameOwned);
            Assert.Equal(0, PayManager.Instance.CheckAmountUsed("char_vesna"));
            Assert.Contains("-       <CloseShop>", s.Do("click CloseShop"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ABoughtCrewPackImportsItsCharacterOnce()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame();
            Session s = new Session("main");
            s.Do("click Continue");
            s.Do("click Menu");
            s.Do("click Store");
            // Adding char_vesna to the emulator's virtual goods makes the crew pack count as
            // bought.
            EmulatorStore.Instance.virtualGoods.Add(new sNum { sNumID = "char_vesna", sNumAmount = 1 });
            Assert.Contains("theText: Character imported.", s.Do("click BuyCrewPack"));
            s.Do("click BuyCrewPack");
            // The second purchase click must not import Vesna again: exactly one purchased Vesna
            // and one use of char_vesna.
            Assert.Single(eMachine.Instance.charSlots_Player, c => ((Character)c).isPurchased && ((Character)c).name == "Vesna");
            Assert.Equal(1, PayManager.Instance.CheckAmountUsed("char_vesna"));
        }
    }

    [Fact]
    public void AHintShowsOnceAndTheUpdateNoticeOnceAfterAnUpdate()
    {
        using (new GameDir())
        {
            // A different saved phase string makes the next main menu show the update notice.
            GameDir.SaveAGame(() => SaveLoad.GamePhaseVersion = "Early Access, latest update: April, 1");
            Session s = new Session("main");
            Assert.Contains("EarlyAccessText: What's new", s.Screen());
            Assert.Contains("+       theText: Thank you for playing the early access!", s.Do("click CloseNotice"));
            s.Do("click Continue");
            s.Do("click Menu");
            Assert.Contains("+       HintText: Settings are kept with your saved game.", s.Do("click Settings"));
            // Only one tutorial window exists while the hint is open.
            Assert.Single(TutorialWin.AllTutorWins);
            s.Do("click GotIt");
            Assert.DoesNotContain("HintText", s.Do("click Settings"));
            SleepAndWake(s);

            // After the wake-up save, neither the notice nor the settings hint shows again.
            s = new Session("main");
            Assert.DoesNotContain("EarlyAccessText", s.Screen());
            s.Do("click Continue");
            s.Do("click Menu");
            Assert.DoesNotContain("HintText", s.Do("click Settings"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

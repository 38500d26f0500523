/*
 * Plays grind battles in the main session through clicks and waits. Save, Armed and ReefOpen build
 * the saved game before it loads. Zone continues that save into the grind zone, GrindToBattle
 * clicks until the battle controller is active, PlayerTurn waits for a crew member's turn, and
 * Attack issues a category, pad and DoIt. The tests cover a won battle's rewards and save, a loss
 * that injures Rin until sleep, the drill that unlocks one control at a time, and what a roll in a
 * sector starts for one energy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>A saved game whose team is Rin (rusty sword), with Kai (staff, ember tome) if asked.</summary>
    static void Save(bool kai, bool drilled, int energy = 10, System.Action more = null)
    {
        // The lambda builds the state that is written as the saved game; the tests load it through
        // Zone.
        GameDir.SaveAGame(() =>
        {
            eGenerator.Instance.CreateFirstCharacter();
            // Slot 0 is Rin, whom CreateFirstCharacter has just made; Kai is read from slot 1
            // afterwards.
            RinTeamManager.Instance.AddTeamCharacter((Character)eMachine.Instance.charSlots_Player[0]);
            if (kai)
            {
                eGenerator.Instance.CreateCompanion(Resources.Load<Character>("Rin/CharPrefs/Battle/kai"));
                RinTeamManager.Instance.AddTeamCharacter((Character)eMachine.Instance.charSlots_Player[1]);
            }
            SaveLoad.NewGame = false;
            // Each battle or scene started costs one energy, as the tests show when they see 10
            // drop to 9.
            SaveLoad.Energy = energy;
            // Without this trigger the drill tutorial runs in the first battle; TheDrill test
            // passes false to see it.
            if (drilled) SaveLoad.Instance.sTriggers.Add("learned_battle");
            // Runs last, after the team exists, so Armed and ReefOpen see Rin in slot 0.
            if (more != null) more();
        });
    }

    /// <summary>
    /// Rin with copies of the market's boarding axe and smoke bomb, a deckhand (bare hands) and a corsair with a copy of
    /// the workshop's cutlass: each item's data put in a free slot, as a purchase or a craft puts it.
    /// </summary>
    static void Armed()
    {
        Character rin = (Character)eMachine.Instance.charSlots_Player[0];
        rin.weapon = Item(eMachine.Instance.FindFreeInvWeapon(), "Weapons/boarding_axe", "lunge");
        rin.device = Item(eMachine.Instance.FindFreeInvDevice(), "Device/smoke_bomb", "smoke_screen");
        // These two companions fill slots 1 and 2, since Armed is only used with Kai left out.
        eGenerator.Instance.CreateCompanion(Resources.Load<Character>("Rin/CharPrefs/deckhand"));
        eGenerator.Instance.CreateCompanion(Resources.Load<Character>("Rin/CharPrefs/corsair"));
        Character corsair = (Character)eMachine.Instance.charSlots_Player[2];
        corsair.weapon = Item((Weapon)eMachine.Instance.weaponSlots_Player[0], "Weapons/forged_cutlass", "cleave");
        // Team order comes out Rin, Deckhand, Corsair, which are the three names the first battle
        // test checks on screen.
        RinTeamManager.Instance.AddTeamCharacter((Character)eMachine.Instance.charSlots_Player[1]);
        RinTeamManager.Instance.AddTeamCharacter(corsair);
    }

    /// <summary>
    /// Copies the template's data into the given slot and appends one action, then returns the slot
    /// so the caller can equip it.
    /// </summary>
    static T Item<T>(T slot, string template, string action) where T : ItemBase
    {
        slot.eClone(Resources.Load<T>("Rin/InvPrefabs/" + template));
        slot.actions.Add(Resources.Load<HeroDataModel.Action>("Rin/Actions/" + action));
        return slot;
    }

    static Session Zone()
    {
        // Starts from the main screen, continues the saved game and opens the grind zone.
        Session s = new Session("main");
        s.Do("click Continue");
        s.Do("click Grind");
        return s;
    }

    static void GrindToBattle(Session s)
    {
        // Up to ten presses, each with a one-second wait; the loop stops as soon as the battle
        // controller's object is active. Callers do not check the outcome, so a missing battle
        // shows up in later assertions.
        for (int i = 0; i < 10 && !BattleController.Instance.gameObject.activeSelf; i++)
        {
            s.Do("click GrindButton");
            s.Do("wait 1");
        }
    }

    /// <summary>Plays the battle on until a crew member may choose: its name, or null once the battle is left.</summary>
    static string PlayerTurn(Session s, HashSet<HeroController> enemiesActed = null)
    {
        // Polls 80 times at half a second, which is up to 40 seconds of game time, before giving
        // up with null.
        for (int i = 0; i < 80; i++)
        {
            BattleController b = BattleController.Instance;
            if (!b.gameObject.activeSelf) return null;
            // When a set is passed, every enemy seen as the active hero is recorded, so callers
            // can check that enemies acted.
            if (b.currentActiveHero != null && !b.currentActiveHero.IsHero() && enemiesActed != null) enemiesActed.Add(b.currentActiveHero);
            // Returns only when raycasts are not blocked and the active hero is crew, so the menu
            // is ready for clicks.
            if (!WorldManager.Block3dRaycasts && b.currentActiveHero != null && b.currentActiveHero.IsHero()) return b.currentActiveHero.hero.Hero.name;
            s.Do("wait 0.5");
        }
        return null;
    }

    /// <summary>
    /// Opens the category, waits for its pads, picks one and confirms. No target is clicked, so the
    /// attack falls on whatever target is preset.
    /// </summary>
    static void Attack(Session s, string category, string pad = "Pad1")
    {
        s.Do("click " + category);
        s.Do("wait 0.5");
        s.Do("click " + pad);
        s.Do("click DoIt");
    }

    [Fact]
    public void EveryKindOfArmFightsAGrindBattleToItsReward()
    {
        using (new GameDir())
        {
            // Armed runs as the extra setup, giving three fighters with axe, smoke bomb, bare
            // hands and cutlass.
            Save(false, true, 10, Armed);
            Session s = Zone();
            Assert.Contains("charName: Rin", s.Screen());
            Assert.Contains("theText: No sector selected.", s.Do("click GrindButton"));
            s.Do("click Reef");
            // With no Coast mission saved, the Reef sector is out of reach and the grind button
            // stays disabled; ReefOpen is what opens it.
            Assert.Contains("outOfReach: Out of reach", s.Screen());
            Assert.Contains("<GrindButton> (disabled)", s.Screen());
            s.Do("click Shore");
            GrindToBattle(s);
            // Energy went from 10 to 9 when the battle began.
            Assert.Equal(9, SaveLoad.Energy);
            Assert.False(KOI.Instance.gZone.gameObject.activeSelf);
            Assert.Equal(2, BattleController.Instance.GetEnemies().Count);
            foreach (string name in new[] { "Rin", "Deckhand", "Corsair" })
                Assert.Contains("heroName: " + name, s.Screen());

            // Rin throws the smoke bomb once, then lunges; the bare-handed deckhand slashes; the corsair cleaves.
            string turn;
            int rinTurns = 0;
            bool deckhandHit = false;
            // Stops once PlayerTurn returns null, meaning the battle was left, or after 40 turns.
            for (int i = 0; i < 40 && (turn = PlayerTurn(s)) != null; i++)
            {
                List<BattleHero> foes = BattleController.Instance.GetEnemies().Select(foe => foe.hero).ToList();
                float hp = foes.Sum(foe => foe.HP_Cur);
                // rinTurns++ == 0 is true only on Rin's first turn: turn 1 picks Device, and every
                // later Rin turn picks Weapon.
                Attack(s, turn == "Rin" && rinTurns++ == 0 ? "Device" : "Weapon");
                s.Do("wait 2");
                // Compares the foes' HP sum before and after the deckhand's attack, so one real
                // hit from bare hands is enough.
                if (turn == "Deckhand") deckhandHit |= foes.Sum(foe => foe.HP_Cur) < hp;
            }
            Assert.True(deckhandHit);
            // Coins start at 5000, so anything above that is battle reward.
            Assert.True(SaveLoad.Coins > 5000);
            Assert.Contains("completedThing: Sector cleared", s.Screen());
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AWholeBattleIsPlayedWonRewardedAndSavedBackInTheGrindZone()
    {
        using (new GameDir())
        {
            // Energy 1 means this battle uses the last point, and the later GrindButton click
            // reports tiredness.
            Save(true, true, 1);
            Session s = Zone();
            s.Do("click Shore");
            GrindToBattle(s);
            HashSet<HeroController> enemiesActed = new HashSet<HeroController>();
            Assert.Equal("Rin", PlayerTurn(s));
            s.Do("click Weapon");
            s.Do("wait 0.5");
            // Rin's weapon has only one action, so its second pad is disabled.
            Assert.Contains("Pad2 is disabled", s.Do("click Pad2"));
            s.Do("click Pad1");
            s.Do("click Foe1");
            Assert.Contains("targetHelp: Target is selected.", s.Screen());
            BattleHero foe = BattleController.Instance.GetEnemies()[0].hero;
            // Joins the output of the attack and of the three-second wait, so the hit text is
            // caught whichever one prints it.
            string hit = s.Do("click DoIt") + s.Do("wait 3");
            // Accepts either a nonzero loss such as "-7 HP" or a miss.
            Assert.Matches("hit: (-[1-9]\\d* HP|MISS)", hit);
            Assert.True(foe.HP_Cur < foe.Hero.HPBase || hit.Contains("MISS"));

            Assert.Equal("Kai", PlayerTurn(s, enemiesActed));
            s.Do("click Magic");
            s.Do("wait 0.5");
            // Kai's third magic pad, cast on Ally1, leaves Rin with the Guarded buff checked
            // below.
            s.Do("click Pad3");
            s.Do("click Ally1");
            s.Do("click DoIt");
            Assert.Equal("Rin", PlayerTurn(s, enemiesActed));
            Assert.Contains("buffName: Guarded", s.Screen());
            Assert.Contains("strVal: 6/6", s.Do("click Info"));
            s.Do("click Back");
            s.Do("wait 1");
            float ep = BattleController.Instance.currentActiveHero.hero.EP_Cur;
            s.Do("click Defend");
            s.Do("wait 1.5");
            // Defending gives Rin exactly two EP on top of what she had.
            Assert.Equal(ep + 2, BattleController.Instance.GetAlies()[0].hero.EP_Cur);
            Assert.Equal("Kai", PlayerTurn(s, enemiesActed));
            // The first Auto click fills in the active hero's attack; the second turns AutoBattle
            // back off, so the loop below is played by hand.
            s.Do("click Auto");
            Assert.NotNull(BattleController.Instance.currentActiveHero.attack);
            s.Do("click Auto");
            Assert.False(CombatMenu.AutoBattle);

            // Kai mends, shoots, then casts; Rin slashes.
            string name;
            int kaiTurns = 0;
            // On Kai's first turn the counter goes 0 to 1 and Magic Pad2 is used. On the second it
            // reads 1, becomes 2 and Weapon is chosen. From then on Magic Pad1 is used.
            for (int i = 0; i < 30 && (name = PlayerTurn(s, enemiesActed)) != null; i++)
            {
                if (name == "Rin") Attack(s, "Weapon");
                else if (kaiTurns++ == 0) Attack(s, "Magic", "Pad2");
                else Attack(s, kaiTurns == 2 ? "Weapon" : "Magic");
            }
            Assert.True(kaiTurns >= 2);
            Assert.NotEmpty(enemiesActed);
            // Exactly 50 coins won on top of the starting 5000.
            Assert.Equal(5050, SaveLoad.Coins);
            Assert.Contains("completedThing: Sector cleared", s.Screen());
            Assert.Contains("theText: You are too tired. You need to sleep.", s.Do("click GrindButton"));
            Assert.Equal(0, Engine.ExceptionCount);

            // A new session reloads the save, so these asserts read what the win stored: the Shore
            // count, two kills and two cutlass blueprints.
            new Session("main");
            Assert.Equal(1, SaveLoad.Instance.Missions.Single(m => m.sNumListName == "Coast").sNumItems.Single(n => n.sNumID == "Shore").sNumAmount);
            Assert.Equal(2, ((Character)eMachine.Instance.charSlots_Player[0]).pData.xp_kills);
            Assert.Equal(2, SaveLoad.Instance.Blueprints.Single(b => b.sNumID == "Cutlass blueprint").sNumAmount);
        }
    }

    [Fact]
    public void ALostBattleLeavesTheFallenInjuredAndOutOfTheTeamUntilSleep()
    {
        using (new GameDir())
        {
            Save(false, true);
            Session s = Zone();
            ((Character)eMachine.Instance.charSlots_Player[0]).HP_Base = 1; // Rin falls at the first hit
            s.Do("click Shore");
            GrindToBattle(s);
            // Defends on every turn until the battle is left.
            for (int i = 0; i < 20 && PlayerTurn(s) != null; i++)
                s.Do("click Defend");
            Assert.False(eMachine.Instance.lastBattleWon);
            s.Do("wait 1");
            Assert.DoesNotContain("charName: Rin", s.Screen());
            Assert.Contains("GrindButton is disabled", s.Do("click GrindButton"));
            Assert.Equal(9, SaveLoad.Energy);
            s.Do("click Leave");
            s.Do("wait 3");
            // After leaving, the Shore sector is no longer offered.
            Assert.DoesNotContain("<Shore>", s.Screen());
            s.Do("click Menu");
            Assert.Contains("Label: injured", s.Screen());
            Assert.Contains("theText: Rin is injured and needs a rest.", s.Do("click AddToTeam"));
            s.Do("click Close");
            // Sleeps in the cabin bed, then tries to add Rin to the team again; this time the add
            // succeeds.
            foreach (string c in new[] { "click Cabin", "click Bed", "click Yes", "click WatchAd", "click Menu", "click AddToTeam" })
                s.Do(c);
            // Rin's tag is back in the first team slot after sleep.
            Assert.Equal("p_char01", SaveLoad.inTeam1);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheDrillTeachesWeaponItemAndDefendOneControlAtATime()
    {
        using (new GameDir())
        {
            Save(false, false);
            Session s = Zone();
            s.Do("click Shore");
            GrindToBattle(s);
            Assert.Equal("Rin", PlayerTurn(s));
            Assert.Contains("StoryText: Drill time!", s.Screen());
            Assert.Contains("<Weapon> (disabled)", s.Screen());
            s.Do("click TutorDialog");
            s.Do("click TutorDialog");
            Assert.Contains("Items is disabled", s.Do("click Items"));
            s.Do("click Weapon");
            s.Do("wait 0.5");
            s.Do("click Pad1");
            Assert.Contains("Defend is disabled", s.Do("click Defend"));
            s.Do("click Foe1");
            s.Do("click DoIt");
            s.Do("wait 10");
            s.Do("click TutorDialog");
            // Each drill step raises tutorialState by one: the weapon lesson ends at 1, items at 2
            // and defend at 3.
            Assert.Equal(1, CombatTutorial.Inst.tutorialState);

            Assert.Equal("Rin", PlayerTurn(s));
            Assert.Contains("ArrowHP: < your HP", s.Screen());
            s.Do("click TutorDialog");
            Assert.Contains("Weapon is disabled", s.Do("click Weapon"));
            Attack(s, "Items");
            Assert.Equal(2, CombatTutorial.Inst.tutorialState);

            Assert.Equal("Rin", PlayerTurn(s));
            Assert.Contains("ArrowEP: < your EP", s.Screen());
            s.Do("click TutorDialog");
            Assert.Contains("DoIt is disabled", s.Do("click DoIt"));
            s.Do("click Defend");
            Assert.Equal(3, CombatTutorial.Inst.tutorialState);
            // Once the drill's steps are done, Weapon shows without the disabled mark.
            Assert.Contains("<Weapon>", s.Screen());

            for (int i = 0; i < 20 && PlayerTurn(s) != null; i++)
                Attack(s, "Weapon");
            Assert.Contains("completedThing: Sector cleared", s.Screen());
            Assert.True(WorldManager.Instance.CheckGlobalStrigger("learned_battle"));
            s.Do("click CloseRewards");
            s.Do("click GrindButton");
            s.Do("wait 1");
            // After leaving the drill battle and grinding again, no drill object is left in the
            // scene.
            Assert.DoesNotContain(Engine.Roots(), root => root.name == "Drill(Clone)");
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    static void ReefOpen()
    {
        // A Coast mission holding one Shore clear is what makes Reef reachable in these tests.
        SaveLoad.Instance.Missions.Add(new sNumList
            { sNumListName = "Coast", sNumItems = new List<sNum> { new sNum { sNumID = "Shore", sNumAmount = 1 } } });
    }

    [Fact]
    public void ARolledSceneStartsForOneEnergy()
    {
        using (new GameDir())
        {
            Save(false, true, 10, ReefOpen);
            Session s = Zone();
            s.Do("click Reef");
            s.Do("click GrindButton");
            s.Do("wait 1");
            Assert.Equal(GameMode.SCENE, WorldManager.currentGameMode);
            Assert.NotNull(WorldManager.Instance.currentScene);
            // Starting a scene costs one energy, the same as starting a battle.
            Assert.Equal(9, SaveLoad.Energy);
        }
    }

    [Fact]
    public void ABattleRolledAfterASceneIsTheOneThatStarts()
    {
        using (new GameDir())
        {
            Save(false, false, 10, ReefOpen);
            Session s = Zone();
            GrindSector reef = GameObject.Find("Reef").GetComponent<GrindSector>();
            // Adds Shore's second encounter to Reef's list, so a battle can be rolled there even
            // after a scene.
            reef.eCont.Add(GameObject.Find("Shore").GetComponent<GrindSector>().eCont[1]); // the drill, sure to come
            s.Do("click Reef");
            // The battle has to come up within GrindToBattle's ten presses.
            GrindToBattle(s);
            Assert.True(BattleController.Instance.gameObject.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

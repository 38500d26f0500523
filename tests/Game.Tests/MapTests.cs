/*
 * Tests the Map mode: the title screen's Load that builds a new profile, walking the hero between
 * map spots through the fog, refused spots, and the save-slot window with quitting. Map() gives a
 * session already on the map. Hero reads the player's position, so walks are checked by coordinate
 * after timed waits.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The Map mode: the old title screen, world-map travel and the save slots.</summary>
public class MapTests
{
    /// <summary>`play map`, then Load on the title: the Map scene.</summary>
    internal static Session Map()
    {
        Session s = new Session("map");
        s.Do("click Load");
        return s;
    }

    internal static Vector3 Hero
    {
        get { return Player.Instance.transform.position; }
    }

    [Fact]
    public void LoadOnTheTitleOpensTheMapWithANewProfile()
    {
        using (GameDir dir = new GameDir())
        {
            Session s = new Session("map");
            Assert.Contains("<Load>", s.Screen());
            string shown = s.Do("click Load");
            Assert.Contains("+       Money: 300", shown);
            Assert.Contains("+       Region: Western Meadow", shown);
            // Loading must write the profile at once, under the directory GameDir created.
            Assert.True(File.Exists(Path.Combine(dir.Path, "Data", "Player.data")));
            SaveItem save = ProfileData.Instance.currentSave;
            Assert.Equal(new[] { "WorldSlayer", "Mira", "Bran" }, save.playerData.group.charsGroup);
            Assert.Equal("iron_sword", save.inventory.listWeapon.Find(w => w.isEquipped).tag);
            Assert.Equal(3, save.inventory.listConsumable[0].count);
            Assert.Equal("merchant", save.traders.listTraders[0].tag);
            Assert.Equal("met_stranger", save.globalVars.listVars[0].name);
            Assert.Equal("0.1.1.2", PlayerPrefs.GetString("VersionFile"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ATapOnARevealedSpotWalksTheHeroThereLiftingTheFogAndAPauseHoldsHim()
    {
        using (new GameDir())
        {
            Session s = Map();
            Vector3 road = new Vector3(0f, 0f, -5f);
            // The fog colour's red channel reads 0 at the road point before the walk and must be
            // above 0 after the hero passes.
            Assert.Equal(0, FogController.Instance.GetColorVertex(road).r);
            s.Do("click SpotEast");
            s.Do("wait 0.5");
            s.Do("click PlayStop");
            Assert.False(Player.Instance.adventureData.playStopAdventure);
            Vector3 paused = Hero;
            s.Do("wait 2");
            // While paused, two seconds of waiting must not move the hero at all.
            Assert.Equal(paused, Hero);
            s.Do("click PlayStop");
            string shown = s.Do("wait 4");
            Assert.Contains("+       Region: Eastern Fields", shown);
            Assert.Contains("+     <TownButton>", shown);
            // The east spot lies at x = 5; the assert allows one decimal place of precision.
            Assert.Equal(5f, Hero.x, 1);
            Assert.True(FogController.Instance.GetColorVertex(road).r > 0);
            s.Do("click PlayStop");
            Assert.True(Player.Instance.adventureData.playStopAdventure);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TooHighSpotsAreRefusedAndWaterStopsALandWalker()
    {
        using (new GameDir())
        {
            Session s = Map();
            Vector3 start = Hero;
            // The hill spot is refused outright: after two seconds the hero has not moved.
            s.Do("click SpotHill");
            s.Do("wait 2");
            Assert.Equal(start, Hero);
            s.Do("click SpotLake");
            s.Do("wait 6");
            Assert.Equal(PlayerMoveState.Stop, Player.Instance.adventureData.moveState);
            // Walking toward the lake, the hero must stop at the water, between z = 4.5 and 5.
            Assert.InRange(Hero.z, 4.5f, 5f);
        }
    }

    [Fact]
    public void ASlotSavedAndLoadedBringsTheHeroBackAndQuitKeepsAnAutosave()
    {
        using (new GameDir())
        {
            Session s = Map();
            s.Do("click SpotEast");
            s.Do("wait 4");
            ProfileData.Instance.UpdateCorruption(5);
            s.Do("click Files");
            s.Do("click Slot2");
            s.Do("click FileSave");
            s.Do("click Rewrite");
            Assert.Contains("textPlaceDate: east(", s.Screen());
            Assert.Contains("textCorruption: Corruption - 5", s.Screen());
            s.Do("click AutoSave");
            Assert.Contains("<FileSave> (disabled)", s.Screen());
            s.Do("click FileClose");
            s.Do("click SpotHome");
            s.Do("wait 4");
            Assert.Equal(-5f, Hero.x, 1);

            s.Do("click Files");
            s.Do("click Slot2");
            s.Do("click FileLoad");
            s.Do("click LoadConfirm");
            // Loading Slot2 puts the hero back at x = 5 from x = -5 at home.
            Assert.Equal(5f, Hero.x, 1);
            s.Do("click ExitDemo");
            Assert.Contains("bye", s.Do("click ExitYes"));
            Assert.True(s.Quit);

            // After quitting, a fresh Map session must resume at x = 5, so quitting left an
            // autosave with the east position.
            Map();
            Assert.Equal(5f, Hero.x, 1);
            Session title = new Session("map");
            title.Do("click Exit");
            Assert.True(title.Quit);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

/*
 * Drives the game through a scripted Session of text commands (clicks, typing and waits). Each
 * test checks the screen text Session returns, along with singletons such as WorldManager,
 * SaveLoad, Engine and the team and scene managers. FirstEvent builds the common starting point
 * that both test classes reuse. Each test runs inside a using block with a GameDir, which is
 * disposed when the test ends.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
    /// <summary>A new game up to the first event's say dialog, the crew register signed.</summary>
    public static Session FirstEvent()
    {
        Session s = new Session("main");
        // The commands run in sequence on one session, so each click depends on the screen left by
        // the ones before it.
        foreach (string c in new[] { "click NewGame", "click Ice", "type NameInput Ayla", "click Done", "wait 4",
            "click SayDialog", "click SayDialog", "type RegisterName Ayla", "click RegisterDone" })
            s.Do(c);
        return s;
    }

    [Fact]
    public void TheFirstEventTellsItsLinesOneClickAtATimeAndPaysTheAdvance()
    {
        using (new GameDir())
        {
            Session s = FirstEvent();
            Assert.Contains("StoryText: You have my trust: 2.", s.Screen());
            // The first extra camera stays off while the opening line shows, and the next
            // SayDialog click turns it on.
            Assert.True(WorldManager.Instance.currentScene.OtherCameras[0].gameObject.activeSelf == false);
            s.Do("click SayDialog");
            Assert.True(WorldManager.Instance.currentScene.OtherCameras[0].gameObject.activeSelf);
            s.Do("click SayDialog");
            s.Do("click SayDialog");
            Assert.Contains("<Take the advance>", s.Screen());
            s.Do("click Take the advance");
            // The screen reports 100 received and the balance reaches 5100, so the game started
            // with 5000 coins.
            Assert.Equal(5100, SaveLoad.Coins);
            Assert.Contains("theText: Money recieved: 100", s.Screen());
            s.Do("click SayDialog");
            s.Do("click Exit");
            s.Do("wait 2");
            // After Exit and a two-second wait the scene is cleared and the mode is back to
            // P_ROOM.
            Assert.True(WorldManager.Instance.currentScene == null);
            Assert.Equal(GameMode.P_ROOM, WorldManager.currentGameMode);
            Assert.Equal(0, Engine.ExceptionCount);

            // A fresh session on "main" must still see the flag and the trust value of 2 set
            // during the event.
            new Session("main");
            Assert.True(WorldManager.Instance.CheckGlobalStrigger("met_captain"));
            Assert.Equal(2, WorldManager.Instance.GetGlobalSnum("trust"));
        }
    }

    [Fact]
    public void TheBosunTalksAfterTheConfirmationAndTheHistoryKeepsHisLines()
    {
        using (new GameDir())
        {
            Session s = FirstEvent();
            // Refusing the advance here, instead of taking it, leads to the confirmation after
            // which the bosun can talk.
            foreach (string c in new[] { "click SayDialog", "click SayDialog", "click SayDialog", "click Refuse", "click SayDialog" })
                s.Do(c);
            s.Do("click Captain(Clone)");
            // The captain offers no Talk option at this point; only the bosun does.
            Assert.DoesNotContain("<Talk>", s.Screen());
            s.Do("click Bosun(Clone)");
            Assert.Contains("currentRelationValue: 12", s.Screen());
            s.Do("click Talk");
            Assert.Contains("StoryText: New hands sleep below deck.", s.Screen());
            // The main camera stays off for the whole talk and is active again after its three
            // remaining clicks.
            Assert.False(WorldManager.Instance.currentScene.MainCamera.gameObject.activeSelf);
            s.Do("click SayDialog");
            s.Do("click SayDialog");
            s.Do("click SayDialog");
            Assert.True(WorldManager.Instance.currentScene.MainCamera.gameObject.activeSelf);
            s.Do("click History");
            // Each history entry is the colour-tagged speaker name followed by the line and a
            // newline, in the order spoken.
            Assert.Equal("<color=#ff7373>Bosun Harl: </color>New hands sleep below deck. Keep your blade oiled.\n"
                + "<color=#35bf4d>Ayla: </color>Aye, bosun.\n"
                + "<color=#ff7373>Bosun Harl: </color>And stay out of the captain's way.\n", LogShower.TextLog);
            Assert.Contains("ShowLogText: <color=#ff7373>Bosun Harl: </color>New hands", s.Screen());
        }
    }

    [Fact]
    public void CountersStopAtZeroAndFlagsAreASet()
    {
        using (new GameDir())
        {
            new Session("main");
            WorldManager w = WorldManager.Instance;
            w.ChangeGlobalSnum("trust", 2, false);
            // Adding 2 and then -5 would give -3, but the counter stops at zero.
            w.ChangeGlobalSnum("trust", -5, false);
            Assert.Equal(0, w.GetGlobalSnum("trust"));
            w.AddGlobalStrigger("met_captain");
            w.AddGlobalStrigger("met_captain");
            // Adding the same flag twice leaves one entry.
            Assert.Single(SaveLoad.Instance.sTriggers);
            w.RemoveGlobalStrigger("met_captain");
            Assert.False(w.CheckGlobalStrigger("met_captain"));
        }
    }
}

/// <summary>
/// Walks one route through the ship, from the cabin to the deck and the hold and back to the cabin,
/// checking each room's story, who joins and where.
/// </summary>
public class DeckTests
{
    [Fact]
    public void TheCabinLadderLeadsToTheDeckWhoseHatchLeadsToTheHoldWhereKaiJoins()
    {
        using (new GameDir())
        {
            Session s = StoryTests.FirstEvent();
            foreach (string c in new[] { "click SayDialog", "click SayDialog", "click SayDialog", "click SayDialog", "click Refuse", "click SayDialog", "click Exit", "wait 2", "click Cabin" })
                s.Do(c);
            for (int i = 0; i < 2; i++)
                eGenerator.Instance.CreateCompanion(Resources.Load<Character>("Rin/CharPrefs/deckhand")); // a full team before Kai
            s.Do("click DeckLadder");
            s.Do("wait 2");
            Assert.Contains("StoryText: Hand over the cargo and nobody drowns!", s.Screen());
            Assert.Equal("Rin(Clone)", WorldManager.Instance.TheCrew[0].name);
            // The deck event records SHIP_DECK as the place to return to.
            Assert.Equal(GameMode.SHIP_DECK, WorldManager.Instance.ReturnTo);
            s.Do("click SayDialog");
            s.Do("wait 1");
            // After the first line and a one-second wait, Rin is no longer at the origin.
            Assert.NotEqual(Vector3.zero, ShipScenesManager.Instance.GetCharacterByName("rin").transform.localPosition);
            Assert.Contains("StoryText: We barely held them off.", s.Do("click SayDialog"));
            Assert.Contains("(Hatch)", s.Do("click SayDialog"));

            s.Do("click Hatch");
            s.Do("wait 2");
            Assert.Contains("StoryText: The hold smells of tar", s.Screen());
            Assert.Equal("", s.Do("click Crates")); // closed until the hold's story opens it
            s.Do("click SayDialog");
            Assert.Contains("StoryText: A stowaway!", s.Do("click Crates"));
            s.Do("click SayDialog");
            s.Do("click SayDialog");
            // With Rin and the two deckhands in slots 0 to 2, Kai takes slot 3.
            Assert.Equal("Kai", RinTeamManager.Instance.inTeam[3].name);
            s.Do("click Ladder");
            s.Do("wait 2");
            // Kai joins the crew list only after the ladder leads out of the hold.
            Assert.Equal("Kai(Clone)", WorldManager.Instance.TheCrew[3].name);
            foreach (string c in new[] { "click SayDialog", "wait 1", "click SayDialog", "click SayDialog", "click Hatch", "wait 2", "click SayDialog" })
                s.Do(c);
            Assert.False(WorldManager.Instance.currentScene.canBeSearched); // Kai joins once
            // These steps climb out again and go through the cabin door, ending back in P_ROOM
            // with no recorded exceptions.
            foreach (string c in new[] { "click Ladder", "wait 2", "click SayDialog", "wait 1", "click SayDialog", "click SayDialog", "click CabinDoor", "wait 2" })
                s.Do(c);
            Assert.Equal(GameMode.P_ROOM, WorldManager.currentGameMode);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

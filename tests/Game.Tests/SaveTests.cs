/*
 * Checks that coins, the team and blueprints set in one session are read back by the next main
 * session, and that Continue opens the room.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void CoinsTeamAndBlueprintsSurviveASaveAndALoad()
    {
        using (new GameDir())
        {
            new Session("main");
            eGenerator.Instance.CreateFirstCharacter();
            RinTeamManager.Instance.AddTeamCharacter((Character)eMachine.Instance.charSlots_Player[0]);
            SaveLoad.charName = "Ayla";
            SaveLoad.NewGame = false;
            SaveLoad.Instance.Blueprints.Add(new sNum { sNumID = "bp_blade", sNumAmount = 1 });
            SaveLoad.Instance.TakeCoins(1200);

            Session s = new Session("main");
            Assert.Contains("welcomeMessage: Welcome back, Ayla", s.Screen());
            // TakeCoins(1200) from the 5000 start leaves 3800; no explicit save call precedes the
            // new session, so the change must already be stored.
            Assert.Equal(3800, SaveLoad.Coins);
            Assert.Equal("p_char01", SaveLoad.inTeam1);
            Assert.Equal("Rin", RinTeamManager.Instance.in_team_slots[0].linkedUCS.innerChar.name);
            Assert.Contains(SaveLoad.Instance.Blueprints, b => b.sNumID == "bp_blade");

            s.Do("click Continue");
            Assert.True(KOI.Instance.NewRoom.gameObject.activeInHierarchy);
            Assert.Equal(GameMode.P_ROOM, WorldManager.currentGameMode);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

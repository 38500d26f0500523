/*
 * Follows the start of a new game: the element and name choice, the first story event with its
 * starting values, the prompt when a save already exists, and the first-run notice.
 */
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void ANamedIceCharacterStartsTheFirstEventOnAFreshSave()
    {
        using (new GameDir())
        {
            Session s = new Session("main");
            s.Do("click NewGame");
            // Done is refused until both an element and a name are set; after choosing Ice alone
            // it is still disabled.
            Assert.Contains("Done is disabled", s.Do("click Done"));
            s.Do("click Ice");
            Assert.Contains("<Done> (disabled)", s.Screen());
            s.Do("type NameInput Ayla");
            s.Do("click Done");
            s.Do("wait 4");

            Assert.Contains("StoryText: <color=#9844FF>Ayla</color>!", s.Screen());
            Assert.Equal(GameMode.SCENE, WorldManager.currentGameMode);
            Assert.Equal(theElement.ICE, SaveLoad.charElement);
            // A new game starts with 5000 coins, 50 tokens, 10 energy and day 1.
            Assert.Equal(new[] { 5000, 50, 10, 1 }, new[] { SaveLoad.Coins, SaveLoad.Tokens, SaveLoad.Energy, SaveLoad.Days });

            s.Do("click SayDialog");
            s.Do("click SayDialog");
            Assert.Contains("RegisterDone is disabled", s.Do("click RegisterDone"));
            s.Do("click SayDialog");
            s.Do("wait 2");
            Assert.DoesNotContain("StoryText", s.Screen());
            // NewGame stays true until the register step is done, not when the story text closes.
            Assert.True(SaveLoad.NewGame);
            s.Do("type RegisterName Ayla");
            s.Do("click RegisterDone");
            Assert.False(SaveLoad.NewGame);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void NewGameAsksFirstWhenASaveExists()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame();
            Session s = new Session("main");
            s.Do("click NewGame");
            Assert.Contains("Question: Start a new game?", s.Screen());
            // With a save present, NewGame asks first, and the name input appears only after Yes.
            Assert.DoesNotContain("[NameInput", s.Screen());
            s.Do("click Yes");
            Assert.Contains("[NameInput: ]", s.Screen());
        }
    }

    [Fact]
    public void TheFirstRunNoticeLeadsToCharacterCreationAndStaysClosedOnceSaved()
    {
        using (new GameDir())
        {
            Session s = new Session("main");
            s.Do("click Accept");
            s.Do("click SetupQuality3");
            s.Do("click Play");
            Assert.Contains("[NameInput: ]", s.Screen());
            Assert.Equal(3, SaveLoad.QualityX);
            SaveLoad.charName = "Ayla";
            SaveLoad.NewGame = false;
            SaveLoad.Instance.ForceSave();
            SaveLoad.Instance.ForceSave();
            // Once a named save exists, a fresh main menu must not show the notice again.
            Assert.DoesNotContain("<Accept>", new Session("main").Screen());
        }
    }
}

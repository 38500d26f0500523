using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void ContinueIsOfferedOnlyForANamedSavedGame()
    {
        using (GameDir dir = new GameDir())
        {
            Session first = new Session("main");
            string screen = first.Screen();
            Assert.Contains("welcomeMessage: No auto-save data found.", screen);
            Assert.Contains("<NewGame>\n", screen + "\n");
            Assert.Contains("<Continue> (disabled)", screen);

            SaveLoad.charName = "Mira";
            SaveLoad.NewGame = false;
            SaveLoad.Instance.ForceSave();
            SaveLoad.Instance.ForceSave();

            Session second = new Session("main");
            screen = second.Screen();
            Assert.Contains("welcomeMessage: Welcome back, Mira", screen);
            Assert.Contains("<Continue>\n", screen + "\n");
            second.Do("click Continue");
            Assert.DoesNotContain("welcomeMessage", second.Screen());
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

/*
 * On a first start with an empty data directory, the main menu must report no save, enable New
 * Game and disable Continue.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void AFirstStartOffersNewGameButNoContinue()
    {
        using (new GameDir())
        {
            string screen = new Session("main").Screen();
            Assert.Contains("welcomeMessage: No auto-save data found.", screen);
            // The added newline makes the match fail if NewGame carries any suffix, even as the
            // last line.
            Assert.Contains("<NewGame>\n", screen + "\n");
            Assert.Contains("<Continue> (disabled)", screen);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

/*
 * Covers the cabin room and the town it leads to, whose events depend on the bosun trigger and
 * trust. It also covers sleeping in the bed, which needs lost energy and ends early with an ad.
 */
using UnityEngine;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Setup for SaveAGame: the talked_bosun trigger and trust of 2, which the town events wait
    /// for; TownEventsWaitForTheirConditions runs without them.
    /// </summary>
    static void AfterTheBosun()
    {
        SaveLoad.Instance.sTriggers.Add("talked_bosun");
        WorldManager.Instance.ChangeGlobalSnum("trust", 2, true);
    }

    [Fact]
    public void ContinueOpensTheRoomWhereTheTownTalksAndItsEventsFire()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame(AfterTheBosun);
            Session s = new Session("main");
            s.Do("click Continue");
            string screen = s.Screen();
            Assert.Contains("MoneyText: 5000", screen);
            Assert.Contains("EnegryText: 10", screen);
            Assert.Contains("<LeaveCabin>", screen);
            s.Do("click LeaveCabin");
            s.Do("wait 1");
            Assert.DoesNotContain("<LeaveCabin>", s.Screen());
            s.Do("click Gossip");
            // While the gossip story runs, Grind is hidden; two TownDialog clicks end it and bring
            // Grind back.
            Assert.DoesNotContain("<Grind>", s.Screen());
            Assert.Contains("StoryText: They say pirates wait beyond the reef.", s.Screen());
            s.Do("click TownDialog");
            s.Do("click TownDialog");
            Assert.Contains("<Grind>", s.Screen());
            s.Do("click Cabin");
            Assert.Contains("<LeaveCabin>", s.Screen());
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TownEventsWaitForTheirConditions()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame();
            Session s = new Session("main");
            s.Do("click Continue");
            Assert.DoesNotContain("<LeaveCabin>", s.Screen());
            // Without the trigger and trust, no town action is current and the cabin offers no way
            // out.
            Assert.Null(RinTownBase.Instance.townManager.townAction.currentAction);
        }
    }
}

public class SleepTests
{
    [Fact]
    public void AWatchedAdEndsTheSleepWithFullEnergyOnTheNextDay()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame(() => SaveLoad.Energy = 0);
            Session s = new Session("main");
            s.Do("click Continue");
            s.Do("click Cabin");
            s.Do("click Bed");
            s.Do("click Yes");
            s.Do("wait 1");
            // With energy at 0 the bed accepts; the wake timer shows 0:14 and some seconds, and
            // WakeUp is disabled meanwhile.
            Assert.Contains("timeUntilAwake: Awake in 0:14:", s.Screen());
            Assert.Contains("<WakeUp> (disabled)", s.Screen());
            s.Do("click WatchAd");
            Assert.DoesNotContain("<WakeUp>", s.Screen());

            new Session("main");
            // The ad ends the sleep: a fresh session finds full energy, 10, on day 2, and no sleep
            // in progress.
            Assert.Equal(10, SaveLoad.Energy);
            Assert.Equal(2, SaveLoad.Days);
            Assert.False(SleepingMode.isSleeping);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SleepIsRefusedWithFullEnergy()
    {
        using (new GameDir())
        {
            GameDir.SaveAGame(() => SaveLoad.Energy = 10);
            Session s = new Session("main");
            s.Do("click Continue");
            s.Do("click Cabin");
            s.Do("click Bed");
            s.Do("click Yes");
            // At full energy the bed refuses with a message and no sleep starts.
            Assert.Contains("theText: You are not tired.", s.Screen());
            Assert.DoesNotContain("<WakeUp>", s.Screen());
        }
    }
}

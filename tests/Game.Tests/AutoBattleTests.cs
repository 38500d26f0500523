/*
 * Runs the "autobattle" session and checks the fighters' turn-state machines from start to finish.
 * The first test checks that players defeat both enemies. The second checks that enemies win once
 * every player is down. The third checks that a queued fighter whose target falls picks a new one.
 * Each test works inside a GameDir scope, finds the HeroStateMachine components in the scene, and
 * moves the engine on with session waits, Engine.Run or Engine.Step. It ends by asserting that
 * Engine.ExceptionCount stayed at zero.
 */
using UnityEngine;
using Xunit;

public class AutoBattleTests
{
    [Fact]
    public void TheFightersTakeTurnsUntilTheEnemiesAreDown()
    {
        using (new GameDir())
        {
            Session s = new Session("autobattle");
            Assert.Contains("Raider: HP 40/40 PROCESS", s.Screen());
            foreach (HeroStateMachine f in Object.FindObjectsOfType<HeroStateMachine>())
                if (!f.isPlayer) f.hero.attackList.ForEach(attack => attack.damageEffect = null); // hits without an effect
            s.Do("wait 60");
            Assert.Contains("Raider: HP 0/40 DOWN", s.Screen());
            Assert.Contains("Brute: HP 0/55 DOWN", s.Screen());
            foreach (HeroStateMachine f in Object.FindObjectsOfType<HeroStateMachine>())
            {
                if (f.isPlayer)
                {
                    Assert.Equal(HeroStateMachine.TurnState.WON, f.currentState);
                    // The player lost HP, which shows the enemies took turns before they fell.
                    Assert.True(f.hero.curHP < f.hero.baseHP);
                }
            }
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheEnemiesWinOnceThePlayersAreDown()
    {
        using (new GameDir())
        {
            new Session("autobattle");
            HeroStateMachine[] fighters = Object.FindObjectsOfType<HeroStateMachine>();
            foreach (HeroStateMachine f in fighters)
                if (f.isPlayer) f.TakeDamage(f.hero.curHP);
            // Twenty seconds of engine time gives every state machine the chance to reach DOWN or
            // WON.
            Engine.Run(20f);
            foreach (HeroStateMachine f in fighters)
                Assert.Equal(f.isPlayer ? HeroStateMachine.TurnState.DOWN : HeroStateMachine.TurnState.WON, f.currentState);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AFighterWhoseTargetFellWhileItWaitedChoosesAgain()
    {
        using (new GameDir())
        {
            new Session("autobattle");
            BattleStateMachine bsm = Object.FindObjectOfType<BattleStateMachine>();
            while (bsm.PerformList.Count < 2) Engine.Step();
            HeroStateMachine waiting = bsm.PerformList[1].AttackerGO.GetComponent<HeroStateMachine>();
            HeroStateMachine target = bsm.PerformList[1].Attack_TargetGO.GetComponent<HeroStateMachine>();
            target.TakeDamage(target.hero.curHP);
            bool actedAgain = false;
            // Caps the wait at 600 steps; the loop stops early once the waiting fighter acts.
            for (int i = 0; i < 30 * 20 && !actedAgain; i++)
            {
                Engine.Step();
                // Acting counts only when the target differs from the fallen one; being in ACTION
                // alone does not.
                actedAgain = waiting.currentState == HeroStateMachine.TurnState.ACTION && waiting.TargetToAttack != target.gameObject;
            }
            Assert.True(actedAgain);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

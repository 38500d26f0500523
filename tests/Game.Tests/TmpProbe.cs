using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class TmpProbe
{
    ITestOutputHelper o; public TmpProbe(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Probe()
    {
        foreach (int a in new[] { 30, 40, 50, 60 })
        foreach (int b in new[] { 40, 50, 55, 60, 70 })
        foreach (int spd in new[] { 3, 4, 5 })
        using (new GameDir())
        {
            Session s = new Session("autobattle");
            BattleStateMachine bsm = Object.FindObjectOfType<BattleStateMachine>();
            foreach (HeroStateMachine h in Object.FindObjectsOfType<HeroStateMachine>())
            {
                if (h.hero.name == "Raider") { h.hero.baseHP = h.hero.curHP = a; h.hero.SPD = spd; }
                if (h.hero.name == "Brute") { h.hero.baseHP = h.hero.curHP = b; }
            }
            int hits = 0; float end = -1;
            for (int i = 0; i < 30 * 60; i++)
            {
                if (bsm.battle_States == BattleStateMachine.PerformAction.TAKE_ACTION && bsm.PerformList.Count > 0 &&
                    (bsm.PerformList[0].Attack_TargetGO.GetComponent<HeroStateMachine>().currentState == HeroStateMachine.TurnState.DOWN ||
                     bsm.PerformList[0].AttackerGO.GetComponent<HeroStateMachine>().currentState == HeroStateMachine.TurnState.DOWN)) hits++;
                Engine.Step();
                if (end < 0 && bsm.Enemies_InBattle.Count == 0) end = Time.time;
            }
            o.WriteLine(a + " " + b + " spd" + spd + ": hits " + hits + " end " + end + " exc " + Engine.ExceptionCount + " players " + bsm.Players_InBattle.Count);
        }
    }
}

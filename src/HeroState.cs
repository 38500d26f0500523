/*
 * Declares an Act and Reason coroutine pair taking a HeroController, plus five hero state values.
 */
using UnityEngine;

public interface IHeroState
{
    System.Collections.IEnumerator Act(HeroController hero);
    System.Collections.IEnumerator Reason(HeroController hero);
}

public enum HeroState
{
    Charge,
    SelectTarget,
    Action,
    Deth,
    EndBattle
}

/*
 * Hero state for choosing an action. Act opens the actions menu for a player hero, or otherwise
 * picks a random action. Reason polls each frame until hero.attack is set, then switches the hero
 * to the Action state.
 */
using System.Collections;

public class SelectTarget : IHeroState
{
    public IEnumerator Act(HeroController hero)
    {
        if (hero.IsHero())
            hero.InitActionsMenu();
        else
            hero.SelectHeroRandomAction();

        yield return null;
    }

    public IEnumerator Reason(HeroController hero)
    {
        while (hero.attack == null)
        {
            UnityEngine.Debug.Log("Wainting for attack " + hero.attack + " hero " + hero.name);
            yield return null;
        }

        hero.SetCurrentState(HeroState.Action);
    }
}

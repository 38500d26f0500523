/*
 * Hero state that sets the animator's AnimID to 777 only on its first Act call and afterwards just
 * yields; Reason never changes state.
 */
using System.Collections;

public class EndBattle : IHeroState
{
    private bool animated;

    public IEnumerator Act(HeroController hero)
    {
        if (!animated)
        {
            hero.animator.SetInteger("AnimID", 777);
            animated = true;
        }

        yield return null;
    }

    public IEnumerator Reason(HeroController hero)
    {
        yield return null;
    }
}

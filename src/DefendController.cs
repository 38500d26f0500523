using System.Collections;

/// <summary>
/// The defend choice: the fighter rests for the turn (the base turn restores EP by half its will).
/// It carries no action, so the turn's points are settled here.
/// </summary>
public class DefendController : AttackController
{
    public override IEnumerator Attack()
    {
        yield return StartCoroutine(base.Attack());
        hero.UsePoints(0f, 0f, 0f);
    }
}

/*
 * Plays an action that deals no damage: it sets the aim point to the battle centre, turns toward
 * the first target and starts the animation. At "shot" or "damage" it shows the caster and hit
 * effects. CastBuff runs before the wait for "idle", not after it.
 */
using System.Collections;
using UnityEngine;

public class PowerUp : AttackController
{
    public override IEnumerator Attack()
    {
        GameObject target = this.GetFirstTarget();
        this.targetPosition = this.battleCenterPosition;
        yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(base.gameObject, target, 0f));
        this.animator.SetInteger("AnimID", this.currentAction.AnimID);
        this.CountNoMiss();
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage")
        {
            yield return null;
        }
        this.CasterEffect();
        this.SelectTargetPart();
        this.MakeHitEffect();
        yield return StartCoroutine(this.CastBuff());
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
    }
}

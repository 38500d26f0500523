/*
 * Plays one action against the first target: it aims, starts the action's animation, then waits on
 * hero.progressActionID markers to time the caster effect, projectile flight and damage, and ends
 * with CastBuff. The markers are polled once per frame and are set outside this coroutine, so it
 * waits until "shot" or "damage" and then "idle" arrive.
 */
using System.Collections;
using UnityEngine;

public class MM3 : AttackController
{
    public override IEnumerator Attack()
    {
        GameObject target = this.GetFirstTarget();
        if (target == null)
        {
            Debug.LogWarning("No target");
            yield break;
        }
        Vector3 offset = Vector3.zero;
        // With one target the aim point keeps the target's height and backs off by the offset on x
        // and z, e.g. target (10,0,5) and offset (1,0,2) give (9,0,3); several targets share
        // battleCenterPosition.
        if (this.targets.Count == 1)
        {
            offset = this.GetOffsetPosition();
            this.targetPosition = new Vector3(target.transform.position.x - offset.x, target.transform.position.y, target.transform.position.z - offset.z);
        }
        else
        {
            this.targetPosition = this.battleCenterPosition;
        }
        if (this.targets.Count == 1)
        {
            yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(base.gameObject, target, 0f));
            yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(target, base.gameObject, 0f));
        }
        this.animator.SetInteger("AnimID", this.currentAction.AnimID);
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage")
        {
            yield return null;
        }
        this.CasterEffect();
        this.SelectTargetPart();
        if (this.currentAction.Projectile != null)
        {
            this.ChargeSpell();
            while (this.ProjectileAttacks(this.targetPosition))
            {
                yield return null;
            }
        }
        this.DoDamage();
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        yield return StartCoroutine(this.CastBuff());
    }
}

/*
 * Plays a ranged attack: it aims at the first target, calls CountMiss and starts the animation,
 * then at "shot" or "damage" shows the caster effect and flies any projectile to targetPosition.
 * Damage follows the projectile, and CastBuff runs a fixed second later with no wait for "idle".
 */
using System.Collections;
using UnityEngine;

public class RangeAttack : AttackController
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
        if (this.targets.Count == 1)
        {
            offset = this.GetOffsetPosition();
            // One target gives a point offset from it on x and z at its height, e.g. (10,0,5)
            // minus (1,0,2) is (9,0,3); several targets share battleCenterPosition.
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
        this.CountMiss();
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
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(this.CastBuff());
    }
}

/*
 * Heals rather than harms: it aims at the first target, plays the action animation, shows the
 * caster effect at "charge" and launches any projectile at "shot", then calls DoHealTarget. After
 * the "idle" marker it removes the projectile and runs CastBuff.
 */
using System.Collections;
using UnityEngine;

public class MagicHeal : AttackController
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
            // A single target gives an aim point short of it by the offset on x and z, at the
            // target's height; several targets share battleCenterPosition.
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
        while (this.hero.progressActionID != "charge")
        {
            yield return null;
        }
        this.CasterEffect();
        // Only "shot" ends this wait; unlike the damage attacks, a "damage" marker alone leaves it
        // waiting.
        while (this.hero.progressActionID != "shot")
        {
            yield return null;
        }
        this.SelectTargetPart();
        if (this.currentAction.Projectile != null)
        {
            this.ChargeSpell();
            while (this.ProjectileAttacks(this.targetPosition))
            {
                yield return null;
            }
        }
        this.DoHealTarget();
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        this.RemoveProjectile();
        yield return StartCoroutine(this.CastBuff());
    }
}

/*
 * Runs a charged spell: after aiming at the first target it starts the action animation, shows the
 * caster effect at the "charge" marker and launches any projectile at "shot" or "damage". It then
 * shows a pre-damage effect, waits DelayDamage seconds and deals damage. A trail is made before
 * aiming and removed after damage, and the coroutine ends half a second later without waiting for
 * "idle".
 */
using System.Collections;
using UnityEngine;

public class MagicAttackCharge : AttackController
{
    public override IEnumerator Attack()
    {
        GameObject target = this.GetFirstTarget();
        if (target == null)
        {
            Debug.LogWarning("No target");
            yield break;
        }
        this.MakeTrail();
        Vector3 offset = Vector3.zero;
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
        // CountMiss runs once per attack: here when the action has no projectile, otherwise just
        // after ChargeSpell.
        if (this.currentAction.Projectile == null)
        {
            this.CountMiss();
        }
        while (this.hero.progressActionID != "charge")
        {
            yield return null;
        }
        this.CasterEffect();
        // Parenting the cast effect to the right hand makes it follow the hand while the charge
        // animation plays.
        if (this.effectsCAST != null)
        {
            this.effectsCAST.transform.SetParent(this.hero.Hand_R.transform);
        }
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage")
        {
            yield return null;
        }
        this.SelectTargetPart();
        if (this.currentAction.Projectile != null)
        {
            this.ChargeSpell();
            this.CountMiss();
            while (this.ProjectileAttacks(this.targetPosition))
            {
                yield return null;
            }
        }
        this.MakePreDamageEffect();
        yield return new WaitForSeconds(this.currentAction.DelayDamage);
        this.DoDamage();
        this.RemTrail();
        yield return new WaitForSeconds(0.5f);
    }
}

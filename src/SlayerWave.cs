/*
 * Plays an attack with camera work: after aiming at the first target it starts the animation, and
 * at "charge" it shows the caster effect and frames the hero with camBegin. At "shot" or "damage"
 * the camera moves to the target with camTarget and any projectile flies to targetPosition. Damage
 * follows after 0.15 seconds, a pre-damage effect and DelayDamage, then come a 2 second pause,
 * trail removal and CastBuff.
 */
using System.Collections;
using UnityEngine;

public class SlayerWave : AttackController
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
        while (this.hero.progressActionID != "charge")
        {
            yield return null;
        }
        this.CasterEffect();
        // ShowCam is set every time here, with no chance roll as in MagicSwordStrike.
        this.ShowCam = true;
        this.SetCamera(this.hero.gameObject.transform, this.currentAction.camBegin);
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage")
        {
            yield return null;
        }
        this.SelectTargetPart();
        this.SetCamera(target.transform, this.currentAction.camTarget);
        if (this.currentAction.Projectile != null)
        {
            this.ChargeSpell();
            while (this.ProjectileAttacks(this.targetPosition))
            {
                yield return null;
            }
        }
        yield return new WaitForSeconds(0.15f);
        this.MakePreDamageEffect();
        yield return new WaitForSeconds(this.currentAction.DelayDamage);
        // The projectile is removed before DoDamage, with no wait for "idle".
        this.RemoveProjectile();
        this.DoDamage();
        yield return new WaitForSeconds(2f);
        this.RemTrail();
        yield return StartCoroutine(this.CastBuff());
    }
}

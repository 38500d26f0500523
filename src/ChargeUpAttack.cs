/*
 * Runs a buff with no travel phase. After facing a single target and starting the animation, it
 * waits for progressActionID "charge", then spawns the caster effect and hit effects at once. It
 * then waits for "idle", removes the effects and applies buffs with CastBuff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChargeUpAttack : AttackController
{
    public override IEnumerator Attack()
    {
        GameObject target = GetFirstTarget();
        if (target == null)
        {
            Debug.LogWarning("No target");
            yield break;
        }

        Vector3 offset = Vector3.zero;
        if (targets.Count == 1)
        {
            offset = GetOffsetPosition();
            targetPosition = new Vector3(target.transform.position.x - offset.x, target.transform.position.y,
                target.transform.position.z - offset.z);
        }
        else
        {
            targetPosition = battleCenterPosition;
        }


        if (targets.Count == 1)
        {
            yield return StartCoroutine(walkController.RotateTowardsTargetCoroutine(gameObject, target));
            yield return StartCoroutine(walkController.RotateTowardsTargetCoroutine(target, gameObject));
        }

        animator.SetInteger("AnimID", currentAction.AnimID);
        // Each wait polls once per frame and does not end until the animation reports that value.
        while (hero.progressActionID != "charge")
            yield return null;

        CasterEffect();
        SelectTargetPart();

        // Hit effects appear right at "charge", with no "shot" wait or projectile flight.
        MakeHitEffect();
        while (hero.progressActionID != "idle")
            yield return null;

        RemoveProjectile();
        yield return StartCoroutine(CastBuff());
    }
}

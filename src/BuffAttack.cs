/*
 * Plays a buff cast. With one target, both sides first turn to face each other. The coroutine then
 * starts the animation and waits for hero.progressActionID to reach "charge", "shot" and "idle" in
 * turn. Along the way it spawns the caster effect, flies any projectile to the aim point, shows
 * hit effects, cleans up and finally applies buffs through CastBuff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuffAttack : AttackController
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
            // This approach point is replaced by SelectTargetPart before the projectile uses it.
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
        while (hero.progressActionID != "charge")
            yield return null;

        CasterEffect();
        SelectTargetPart();
        while (hero.progressActionID != "shot")
            yield return null;

        if (currentAction.Projectile != null)
        {
            ChargeSpell();
            while (ProjectileAttacks(targetPosition))
                yield return null;
        }

        MakeHitEffect();
        while (hero.progressActionID != "idle")
            yield return null;

        RemoveProjectile();
        yield return StartCoroutine(CastBuff());
    }
}

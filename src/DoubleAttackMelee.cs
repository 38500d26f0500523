/*
 * Melee strike. It faces the single target, walks to a stop-short point, faces again and rolls
 * hits with CountMiss. It then follows the animation through "pain", "shot" or "damage", and
 * "idle" to play the hit reaction, effects and damage. Afterwards it walks back for some movement
 * types, stops the weapon trail and applies buffs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoubleAttackMelee : AttackController
{
    public override IEnumerator Attack()
    {
        GameObject target = GetFirstTarget();
        if (target == null)
        {
            Debug.LogWarning("No target");
            yield break;
        }

        if (targets.Count == 1)
        {
            yield return StartCoroutine(walkController.RotateTowardsTargetCoroutine(gameObject, target));
            yield return StartCoroutine(walkController.RotateTowardsTargetCoroutine(target, gameObject));
        }

        yield return new WaitForSeconds(0.1f);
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

        yield return StartCoroutine(
            walkController.MoveToTarget(hero.MovementType, 0.1f, targetPosition, hero.WalkSpeed, hero.JumpHeight));
        CasterEffect();
        if (targets.Count == 1)
        {
            yield return StartCoroutine(walkController.RotateTowardsTargetCoroutine(gameObject, target));
            yield return StartCoroutine(walkController.RotateTowardsTargetCoroutine(target, gameObject));
        }

        // The hit roll comes after arrival, so the flags it sets drive MakeHitEffect, DoDamage and
        // CastBuff further on.
        CountMiss();
        

        animator.SetInteger("AnimID", currentAction.AnimID);
        while (hero.progressActionID != "pain")
            yield return null;

        // Only the first target is sent AnimID 9, whether or not it was hit.
        target.GetComponent<Animator>().SetInteger("AnimID", 9);
        MakeHitEffect();
        // Either step name starts the damage, so an animation can report either one.
        while (hero.progressActionID != "shot" && hero.progressActionID != "damage")
            yield return null;

        DoDamage();
        while (hero.progressActionID != "idle")
            yield return null;

        // Only WALK and LEAP movers walk back to the startPosition captured in InitAttack. Other
        // movement types stay where they are.
        if (hero.MovementType == MovementType.WALK || hero.MovementType == MovementType.LEAP)
            yield return StartCoroutine(
                walkController.ReturnToStartPosition(startPosition, hero.WalkSpeed, hero.JumpHeight));

        // A second idle wait follows the walk back before the trail is stopped.
        while (hero.progressActionID != "idle")
            yield return null;
        RemTrail();
        yield return StartCoroutine(CastBuff());
    }
}

/*
 * Buff attack with optional action cameras. It frames the caster and faces a single target, then
 * waits for the "kiss" step to spawn the caster effect and frame the target. At "shot" it flies
 * any projectile, then shows hit effects. At "idle" it cleans up and applies buffs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharmingAttack : AttackController
{
    public override IEnumerator Attack()
    {
        // ShowCam turns on when the draw is at least camChance, so camChance 0.3 gives about a 70%
        // chance of the action cameras. Otherwise SetCamera falls back to the stage camera.
        if (Random.Range(0f, 1f) >= currentAction.camChance)
        {
            ShowCam = true;
        }

        SetCamera(hero.gameObject.transform, currentAction.camBegin);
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
        while (hero.progressActionID != "kiss")
            yield return null;

        CasterEffect();
        SelectTargetPart();
        // Framing switches to the target once the caster effect has been spawned.
        SetCamera(target.transform, currentAction.camTarget);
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

/*
 * Runs a melee spell strike: it moves to a point beside the first target, readies the caster
 * weapon, turns caster and target to face each other, plays the action with camera framing and
 * damages at "shot" or "damage". After "idle", walking and leaping fighters return to their start,
 * the cast effect is destroyed and CastBuff runs.
 */
using System;
using System.Collections;
using UnityEngine;

public class MagicSwordStrike : AttackController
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
            // A single target gives a destination offset from it on x and z at its height; several
            // targets share battleCenterPosition.
            this.targetPosition = new Vector3(target.transform.position.x - offset.x, target.transform.position.y, target.transform.position.z - offset.z);
        }
        else
        {
            this.targetPosition = this.battleCenterPosition;
        }
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(this.walkController.MoveToTarget(this.hero.MovementType, 0.1f, this.targetPosition, this.hero.WalkSpeed, this.hero.JumpHeight));
        this.CasterWeapon();
        if (this.targets.Count == 1)
        {
            yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(base.gameObject, target, 0f));
            yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(target, base.gameObject, 0f));
        }
        this.animator.SetInteger("AnimID", this.currentAction.AnimID);
        // Random.Range on floats includes both ends, so camChance 0.3 sets ShowCam for any roll
        // from 0.3 to 1. ShowCam is never cleared here, so a value set earlier stays.
        if (UnityEngine.Random.Range(0f, 1f) >= this.currentAction.camChance)
        {
            this.ShowCam = true;
        }
        // The camera frames the target with camBegin now and switches to camTarget when "charge"
        // arrives.
        this.SetCamera(target.transform, this.currentAction.camBegin);
        while (this.hero.progressActionID != "charge")
        {
            yield return null;
        }
        this.SetCamera(target.transform, this.currentAction.camTarget);
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage")
        {
            yield return null;
        }
        this.DoDamage();
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        // Only leaping or walking fighters walk back. Other movement types stay where
        // MoveToTarget left them.
        if (this.hero.MovementType == MovementType.LEAP || this.hero.MovementType == MovementType.WALK)
        {
            yield return StartCoroutine(this.walkController.ReturnToStartPosition(this.startPosition, this.hero.WalkSpeed, this.hero.JumpHeight));
        }
        ObjectPoolController.Destroy(this.effectsCAST);
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        yield return StartCoroutine(this.CastBuff());
    }
}

/*
 * Plays a melee move: it makes a trail and takes a stance, turns caster and target to face each
 * other, moves to an aim point near the target and, with one target, faces again before starting
 * the animation. Damage lands on "shot", "damage" or after 5 seconds. After "idle" the fighter may
 * walk back, the trail is removed, CastBuff runs and the stance is restored.
 */
using System.Collections;
using UnityEngine;

public class MeleeAttack : AttackController
{
    public override IEnumerator Attack()
    {
        this.MakeTrail();
        this.GetStance();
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
            // The x offset is scaled by four and z is kept as is; e.g. target (10,0,5) and offset
            // (1,0,2) give (6,0,3).
            this.targetPosition = new Vector3(target.transform.position.x - offset.x * 4f, target.transform.position.y, target.transform.position.z - offset.z * 1f);
        }
        else
        {
            // With several targets the stage centre from BattleController overwrites
            // battleCenterPosition before it is used.
            this.battleCenterPosition = BattleController.Inst.stageCentre.position;
            this.targetPosition = this.battleCenterPosition;
        }
        yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(base.gameObject, target, 0f));
        yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(target, base.gameObject, 0f));
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(this.walkController.MoveToTarget(this.hero.MovementType, 0.1f, this.targetPosition, this.hero.WalkSpeed, this.hero.JumpHeight));
        this.CasterEffect();
        if (this.targets.Count == 1)
        {
            yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(base.gameObject, target, 0f));
            yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(target, base.gameObject, 0f));
        }
        // The 5 second limit counts from here, before the animation starts; when it runs out
        // DoDamage still runs.
        float waitStart = Time.time;
        this.animator.SetInteger("AnimID", this.currentAction.AnimID);
        this.CountMiss();
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage" && Time.time - 5f < waitStart)
        {
            yield return null;
        }
        this.DoDamage();
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        // Only leaping or walking fighters return to startPosition.
        if (this.hero.MovementType == MovementType.LEAP || this.hero.MovementType == MovementType.WALK)
        {
            yield return StartCoroutine(this.walkController.ReturnToStartPosition(this.startPosition, this.hero.WalkSpeed, this.hero.JumpHeight));
        }
        this.RemTrail();
        yield return StartCoroutine(this.CastBuff());
        this.ReturnStance();
    }
}

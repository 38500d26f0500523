/*
 * Plays a strike in which caster and target turn to face each other and SlayTheTarget carries the
 * caster to the aim point before the caster effect shows. Damage lands at "shot" or "damage", then
 * CastBuff runs. After "idle" and a 0.1 second pause the caster returns to startPosition whatever
 * its movement type, and the trail is removed.
 */
using System.Collections;
using UnityEngine;

public class SlayerAttack : AttackController
{
    public override IEnumerator Attack()
    {
        GameObject target = this.GetFirstTarget();
        // The coroutine stops only when there is neither a first target nor any listed target; a
        // null first target with a non-empty list goes on using battleCenterPosition.
        if (target == null && (this.targets == null || this.targets.Count == 0))
        {
            Debug.LogWarning("No target");
            yield break;
        }
        Vector3 offset = Vector3.zero;
        if (target && this.targets.Count == 1)
        {
            offset = this.GetOffsetPosition();
            this.targetPosition = new Vector3(target.transform.position.x - offset.x, target.transform.position.y, target.transform.position.z - offset.z);
        }
        else if (this.targets != null && this.targets.Count > 0)
        {
            this.targetPosition = this.battleCenterPosition;
        }
        yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(base.gameObject, target, 0f));
        yield return StartCoroutine(this.walkController.RotateTowardsTargetCoroutine(target, base.gameObject, 0f));
        this.CountMiss();
        yield return StartCoroutine(this.walkController.SlayTheTarget(this.targetPosition, this.hero.JumpHeight));
        this.CasterEffect();
        while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage")
        {
            yield return null;
        }
        this.DoDamage();
        yield return StartCoroutine(this.CastBuff());
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(this.walkController.ReturnToStartPosition(this.startPosition, this.hero.WalkSpeed, this.hero.JumpHeight));
        this.RemTrail();
    }
}

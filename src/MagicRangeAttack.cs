/*
 * Runs a ranged spell that copes with animations that never send their markers. After taking a
 * stance and a 0.2 second pause it aims at the first target, starts the animation and waits for
 * "charge", "shot" or "damage". Each marker wait has a 5 second limit and one retry that restarts
 * the animation. Then it launches any projectile, shows a pre-damage effect, waits DelayDamage,
 * deals damage, waits for "idle" and restores target parameters and stance.
 */
using System.Collections;
using UnityEngine;

public class MagicRangeAttack : AttackController
{
    public override IEnumerator Attack()
    {
        this.GetStance();
        yield return new WaitForSeconds(0.2f);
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
            // With one target the aim point keeps its height and backs off by the offset on x and
            // z, e.g. (10,0,5) minus (1,0,2) is (9,0,3); several targets use battleCenterPosition.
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
        yield return new WaitForSeconds(0.1f);
        this.animator.SetInteger("AnimID", this.currentAction.AnimID);
        // CountMiss runs once per attack: here without a projectile, otherwise after ChargeSpell.
        if (this.currentAction.Projectile == null)
        {
            this.CountMiss();
        }
        // waitStart records when the wait began. Each wait gives up after 5 seconds, so a marker
        // that never comes cannot hold the turn.
        float waitStart = Time.time;
        while (this.hero.progressActionID != "charge" && this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage" && waitStart + 5f > Time.time)
        {
            yield return null;
        }
        // Restarts the animation and waits up to another 5 seconds, but only when the wait above
        // timed out.
        if (waitStart + 5f <= Time.time)
        {
            Debug.Log("Executing bad anim fix script");
            waitStart = Time.time;
            this.animator.SetInteger("AnimID", this.currentAction.AnimID);
            while (this.hero.progressActionID != "charge" && this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage" && waitStart + 5f > Time.time)
            {
                yield return null;
            }
        }
        // If the first wait ended on "shot" or "damage" there is no charge phase, and if both
        // tries timed out none of the three markers holds. Both cases take the else branch, show
        // the caster effect and carry on to the projectile and damage.
        if (this.hero.progressActionID == "charge")
        {
            this.CasterEffect();
            waitStart = Time.time;
            while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage" && waitStart + 5f > Time.time)
            {
                yield return null;
            }
            // In the worst case this charge phase adds up to 10 seconds on top of up to 10 seconds
            // spent waiting for the first marker.
            if (waitStart + 5f <= Time.time)
            {
                Debug.Log("Executing bad anim fix script");
                waitStart = Time.time;
                this.animator.SetInteger("AnimID", this.currentAction.AnimID);
                while (this.hero.progressActionID != "shot" && this.hero.progressActionID != "damage" && waitStart + 5f > Time.time)
                {
                    yield return null;
                }
            }
        }
        else
        {
            this.CasterEffect();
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
        while (this.hero.progressActionID != "idle")
        {
            yield return null;
        }
        this.ChangeTargetsParams();
        this.ReturnStance();
    }
}

/*
 * Fires the current action's spell without looking up a target or turning: it starts animation 2,
 * shows the hand and caster effects, flies any projectile to whatever targetPosition already
 * holds, then shows the hit effect and deals damage. After a 0.1 second pause it releases the
 * projectile. Unlike the other attacks it waits on no hero.progressActionID marker.
 */
using System.Collections;
using UnityEngine;

public class MagicAttack : AttackController
{
    public override IEnumerator Attack()
    {
        this.animator.SetInteger("AnimID", 2);
        this.HandCasterEffect();
        this.CasterEffect();
        this.SelectTargetPart();
        if (this.currentAction.Projectile != null)
        {
            this.ChargeSpell();
            while (this.ProjectileAttacks(this.targetPosition))
            {
                yield return null;
            }
            this.animator.SetInteger("AnimID", 0);
        }
        this.MakeMagicHitEffect();
        this.DoDamage();
        yield return new WaitForSeconds(0.1f);
        this.animator.SetInteger("AnimID", 0);
        // Clearing the field after the release lets this null check skip it on a later run.
        if (this.effectsPROJ != null)
        {
            ObjectPoolController.Destroy(this.effectsPROJ);
            this.effectsPROJ = null;
        }
        this.animator.SetInteger("AnimID", 0);
    }

    private void ChargeSpell()
    {
        this.projSpeed = this.currentAction.ProjSpeed;
        this.effectsPROJ = ObjectPoolController.Instantiate(this.currentAction.Projectile);
        // Places the new projectile at the world position of the action's configured caster body
        // part.
        this.effectsPROJ.transform.position = new Vector3(this.hero.GetBodyPart(this.currentAction.CasterBodyPart).transform.position.x, this.hero.GetBodyPart(this.currentAction.CasterBodyPart).transform.position.y, this.hero.GetBodyPart(this.currentAction.CasterBodyPart).transform.position.z);
    }

    private void MakeMagicHitEffect()
    {
        if (this.currentAction.TargetEffect != null)
        {
            this.effectsDMG = ObjectPoolController.Instantiate(this.currentAction.TargetEffect);
            this.effectsDMG.transform.position = this.targetPosition;
        }
    }
}

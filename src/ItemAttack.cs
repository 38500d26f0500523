/*
 * Uses an item. ChargeSpell spawns the action's Projectile as the held item, which is moved into
 * the left hand at the itemDummy transform and undissolved. At "item_effect" the caster heals by
 * the action's raw Damage and gets the caster effect and buffs. At "item_throw" the item
 * dissolves, and at "idle" it is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemAttack : AttackController
{
    public override IEnumerator Attack()
    {
        ChargeSpell();
        effectsPROJ.transform.SetParent((this.hero.Hand_L).transform);
        this.animator.SetInteger("AnimID", this.currentAction.AnimID);
        effectsPROJ.transform.position = this.hero.itemDummy.transform.position;
        effectsPROJ.transform.rotation = this.hero.itemDummy.transform.rotation;
        effectsPROJ.transform.localScale = this.hero.itemDummy.transform.localScale;
        effectsPROJ.SetActive(true);
        if(effectsPROJ.GetComponent<CustomDissolve>() != null)
            effectsPROJ.GetComponent<CustomDissolve>().Undissolve();

        while (hero.progressActionID != "item_effect")
            yield return null;
        hero.Healing(currentAction.Damage);
        CasterEffect();
        yield return StartCoroutine(CastBuff());
        while (hero.progressActionID != "item_throw")
            yield return null;
       
        
        if(effectsPROJ.GetComponent<CustomDissolve>() != null)
            effectsPROJ.GetComponent<CustomDissolve>().Dissolve();
        while (hero.progressActionID != "idle") 
            yield return null;

        effectsPROJ.SetActive(false);
        // CountMiss runs only after CastBuff, so the buffs used the flags the targets held before.
        CountMiss();
    }
}

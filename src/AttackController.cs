/*
 * Sets up and carries out one hero's battle action, with shared state and helpers that the
 * subclasses chain together in their Attack coroutines. InitAttack must run first: it stores the
 * animator, targets, hero, action and weapon, and records startPosition. CountMiss or CountNoMiss
 * sets each target's will_get_damage flag, and DoDamage, MakeHitEffect, CastBuff and
 * ChangeTargetsParams later read that flag. CountDamage writes the shared trueDamage field, which
 * the damage and heal helpers read right after calling it. Spawned effects come from
 * ObjectPoolController and are kept in effectsCAST and effectsPROJ so RemoveProjectile can destroy
 * them through the pool.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using HeroDataModel;
using UnityEngine;
using XftWeapon;

public class AttackController : MonoBehaviour
{
    public BattleHero hero;
    public WalkController walkController;

    public Animator animator;

    /// <summary>
    /// Aim point used instead of a body part whenever an action has more than one target.
    /// SelectTargetPart and the subclasses' approach code read it.
    /// </summary>
    public Vector3 battleCenterPosition;

    public float enemyOffset = 10f;

    /// <summary>
    /// Handles to spawned effects. effectsDMG is reassigned for every target in a loop, so
    /// afterwards it holds only the last one. effectsCAST and effectsPROJ are what RemoveProjectile
    /// destroys.
    /// </summary>
    protected GameObject effectsDMG, effectsCAST, effectsPROJ, effectsDUST;

    /// <summary>
    /// Result of the most recent CountDamage call. The damage and heal helpers call CountDamage
    /// just before they read it.
    /// </summary>
    protected float trueDamage;

    /// <summary>
    /// List held by reference from the caller. Most helpers call GetComponent&lt;BattleHero&gt; on
    /// each entry, so every entry needs that component.
    /// </summary>
    protected List<GameObject> targets;
    protected Vector3 targetPosition;

    /// <summary>
    /// World position at InitAttack time. DoubleAttackMelee walks back to it.
    /// </summary>
    protected Vector3 startPosition;

    protected Action currentAction;
    /// <summary>
    /// Speed in units per second for ProjectileAttacks, which doubles it, and for DeviceAttack's
    /// flight. ChargeSpell or ChargeDevice copies it from the action.
    /// </summary>
    protected float projSpeed;

    protected Weapon weapon;

    /// <summary>
    /// Queue of stat-change labels that NameParam fills and ShowThings displays.
    /// </summary>
    protected List<string> showTextEffs = new List<string>();

    protected HeroController heroController;

    /// <summary>
    /// Gate for the action cameras in SetCamera. The base Attack clears it and CharmingAttack may
    /// set it.
    /// </summary>
    protected bool ShowCam;

    public Action GetCurrentAction()
    {
        return this.currentAction;
    }

    /// <summary>
    /// Must run before Attack. SetHero runs before the weapon check because the weapon is read from
    /// the controller's data. With no weapon equipped, weapon keeps its previous value, and
    /// ReturnStance reads that value.
    /// </summary>
    public virtual void InitAttack(Animator animator, List<GameObject> targets, HeroController hero, Action action)
    {
        this.animator = animator;
        this.SetTargets(targets);
        this.SetHero(hero);
        this.SetAction(action);

        if (hero.hero.Weapon != null)
            this.SetWeapon(hero.hero.Weapon.weapon);

        // walkController is taken from this same GameObject, which replaces any value assigned in
        // the Inspector.
        walkController = GetComponent<WalkController>();
        // Records where the attacker stands now, before any approach move.
        startPosition = transform.position;
    }

    public virtual void SetTargets(List<GameObject> targets)
    {
        this.targets = targets;
    }

    public virtual void SetAction(Action action)
    {
        currentAction = action;
    }

    public virtual void SetWeapon(Weapon weapon)
    {
        this.weapon = weapon;
    }

    /// <summary>
    /// Keeps both the controller and its BattleHero data. Helpers read stats from the data, and use
    /// the controller for the HUD, cameras and buffs.
    /// </summary>
    public virtual void SetHero(HeroController hero)
    {
        this.hero = hero.hero;
        heroController = hero;
    }

    /// <summary>
    /// Default action. After one frame it clears ShowCam, then adds half of WIL_Cur, rounded down,
    /// to EP_Cur, then waits one second. Example: WIL_Cur 7 adds 3.
    /// </summary>
    public virtual IEnumerator Attack()
    {
        yield return null;
        ShowCam = false;
        hero.EP_Cur += Mathf.Floor(hero.WIL_Cur * 0.5f);
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Applies every ChangeParamTarget entry of the action to the caster itself.
    /// </summary>
    public virtual void ChangeSelfParams()
    {
        foreach (var c in currentAction.ChangeParamTarget)
        {
            hero.ChangeParam(c.paramName, c.paramValue);
        }
    }

    /// <summary>
    /// For each entry and each target that was hit, applies that entry to the target, rebuilds
    /// showTextEffs from all entries, and starts ShowThings on that target. It does not wait for
    /// ShowThings, so messages on several targets play at the same time.
    /// </summary>
    public virtual void ChangeTargetsParams()
    {
        foreach (var c in currentAction.ChangeParamTarget)
        {
            foreach (var d in targets)
            {
                if (d.GetComponent<BattleHero>().will_get_damage)
                {
                    d.GetComponent<BattleHero>().ChangeParam(c.paramName, c.paramValue);
                    if (showTextEffs != null)
                        showTextEffs.Clear();
                    foreach (var h in currentAction.ChangeParamTarget)
                    {
                        NameParam(h.paramName, h.paramValue);
                    }

                    StartCoroutine(ShowThings(d));
                }
            }
        }
    }

    /// <summary>
    /// Shows each queued message for one second in turn, hiding the stat message after each.
    /// It walks a copy of showTextEffs taken when it starts, so the list may be rebuilt for the
    /// next target meanwhile.
    /// </summary>
    public virtual IEnumerator ShowThings(GameObject whereToShow)
    {
        foreach (var t in showTextEffs.ToArray())
        {
            var theHUD = whereToShow.GetComponent<HeroController>().hud;
            theHUD.statMessage.gameObject.SetActive(true);
            theHUD.statMessage.whatMessage.gameObject.SetActive(true);
            // Replays the StatChange state on the target's Animator for every message.
            whereToShow.GetComponent<Animator>().Play("StatChange");
            theHUD.statMessage.whatMessage.text = t;
            yield return new WaitForSeconds(1f);
            theHUD.statMessage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Appends a short label for one stat change. Only positive values get a '+'; negative numbers
    /// carry their own minus and zero shows no sign. Example: Strength 2 gives STR +2, and
    /// Dexterity -1.5 gives DEX -1.5. Parameters without a case add nothing.
    /// </summary>
    protected void NameParam(CharacterParams param, float value)
    {
        string sign = string.Empty;
        if (value > 0)
            sign = "+";
        switch (param)
        {
            case CharacterParams.Strength:
                showTextEffs.Add("STR " + sign + value);
                break;
            case CharacterParams.Dexterity:
                showTextEffs.Add("DEX " + sign + value);
                break;
            case CharacterParams.Perception:
                showTextEffs.Add("PER " + sign + value);
                break;
            case CharacterParams.Mind:
                showTextEffs.Add("MND " + sign + value);
                break;
            case CharacterParams.Luck:
                showTextEffs.Add("LCK " + sign + value);
                break;
            case CharacterParams.Charizma:
                showTextEffs.Add("CHA " + sign + value);
                break;
            case CharacterParams.Eva:
                showTextEffs.Add("EVA " + sign + value);
                break;
            case CharacterParams.Acc:
                showTextEffs.Add("ACC " + sign + value);
                break;
            case CharacterParams.Damage:
                showTextEffs.Add("DMG " + sign + value);
                break;
            case CharacterParams.Tech:
                showTextEffs.Add("TECH/MAG " + sign + value);
                break;
            case CharacterParams.Will:
                showTextEffs.Add("WIL " + sign + value);
                break;
        }
    }

    /// <summary>
    /// Starts one BuffManager.Inst.CreateBuff coroutine for each buff and each target that was hit,
    /// or for every target when the action has neverMiss. It does not wait for these coroutines and
    /// returns after one frame, so a caller yielding on it resumes before the buffs finish.
    /// </summary>
    public virtual IEnumerator CastBuff()
    {
        if (currentAction != null && currentAction.AddBuff != null)
        {
            foreach (var c in currentAction.AddBuff)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    if (targets[i].GetComponent<BattleHero>().will_get_damage || currentAction.neverMiss)
                    {
                        StartCoroutine(BuffManager.Inst.CreateBuff(c, this.heroController,
                            targets[i].GetComponent<HeroController>()));
                    }
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Runs the given action camera on target only when cam is set and ShowCam is true. Otherwise
    /// it sends the director back to the current stage camera.
    /// </summary>
    protected void SetCamera(Transform target, SpCams cam)
    {
        if (cam != null && ShowCam)
            eMachine.Instance.MrDirector.DoTheRunner(target, cam);
        else
            eMachine.Instance.MrDirector.SetDestination(heroController.battleController.DRABENEX.MrDirector.currentStageCam,
                5f);
    }

    /// <summary>
    /// Marks every target as hit, with no roll.
    /// </summary>
    protected void CountNoMiss()
    {
        foreach (var target in targets)
        {
            BattleHero targetCont = target.GetComponent<BattleHero>();
            targetCont.will_get_damage = true;
        }
    }

    protected void CountMiss()
    {
        foreach (var target in targets)
        {
            BattleHero targetCont = target.GetComponent<BattleHero>();
            // Hit roll. The attacker draws from [2, 2 + ACC + 0.1*LCK] and the target from [0, EVA
            // + 0.1*LCK]; the attack misses when the attacker's draw is lower, unless the action
            // has neverMiss. Example: ACC 8 and LCK 10 give [2, 11], and EVA 5 with LCK 0 gives
            // [0, 5], so a miss needs an attacker draw under 5. Both draws are taken even for
            // neverMiss actions.
            if ((Random.Range(2f, 2f + hero.ACC_Cur + 0.1f * hero.LCK_Cur) <
                 Random.Range(0f, targetCont.EVA_Cur + 0.1f * targetCont.LCK_Cur)) && !currentAction.neverMiss)
            {
                // On a miss the target plays its evade state and AnimID is set to 999 before
                // Dodging runs. The false flag then steers the later damage, effect and buff
                // steps.
                target.gameObject.GetComponent<Animator>().Play("999_evade");
                target.gameObject.GetComponent<Animator>().SetInteger("AnimID", 999);
                targetCont.Dodging();
                targetCont.will_get_damage = false;
            }
            else
            {
                targetCont.will_get_damage = true;
            }
        }
    }

    /// <summary>
    /// Computes trueDamage for currentAction from the caster's stats. Magic, device and weapon
    /// levels default to 1, and a present item's level below 1 is raised to 1.
    /// </summary>
    protected void CountDamage()
    {
        trueDamage = 0;
        int mmlevel = 1;
        int devlevel = 1;
        int wplevel = 1;
        if (hero.battleMagic != null && hero.battleMagic.magic != null)
        {
            mmlevel = hero.battleMagic.magic.starz;
            if (mmlevel <= 1) mmlevel = 1;
        }

        if (hero.device != null && hero.device.Device != null)
        {
            devlevel = hero.device.Device.starz;
            if (devlevel <= 1) devlevel = 1;
        }

        if (hero.Weapon != null && hero.Weapon.weapon != null)
        {
            wplevel = hero.Weapon.weapon.starz;
            if (wplevel <= 1) wplevel = 1;
        }


        // The STR, DEX, MND and PER cases multiply the action's Damage by the equipped weapon's
        // Damage and add the matching stat halved and rounded down, so they need a weapon. MAG and
        // TECH scale Damage by 0.75 + 0.25 per magic or device level; level 3 gives 1.5, so Damage
        // 20 becomes 30 before the stat and hero damage terms. Any other dmgType leaves trueDamage
        // at 0.
        switch (currentAction.dmgType)
        {
            case DMG_TYPE.STR_BASED:
                trueDamage = currentAction.Damage * hero.Weapon.weapon.Damage + (Mathf.Floor(hero.STR_Cur / 2)) +
                             hero.Hero.damage * (currentAction.Damage / 10);
                break;
            case DMG_TYPE.DEX_BASED:
                trueDamage = currentAction.Damage * hero.Weapon.weapon.Damage + (Mathf.Floor(hero.DEX_Cur / 2)) +
                             hero.Hero.damage * (currentAction.Damage / 10);
                break;
            case DMG_TYPE.MAG_BASED:
                trueDamage = currentAction.Damage * (0.75f + 0.25f * mmlevel) +
                             (Mathf.Floor(hero.TECH_Cur / 2 + hero.MND_Cur / 4)) + hero.Hero.damage * (currentAction.Damage / 10);
                break;
            case DMG_TYPE.TECH_BASED:
                trueDamage = currentAction.Damage * (0.75f + 0.25f * devlevel) +
                             (Mathf.Floor(hero.TECH_Cur / 2 + hero.MND_Cur / 4)) + hero.Hero.damage * (currentAction.Damage / 10);
                break;
            case DMG_TYPE.MND_BASED:
                trueDamage = currentAction.Damage * hero.Weapon.weapon.Damage + (Mathf.Floor(hero.MND_Cur / 2)) +
                             hero.Hero.damage * (currentAction.Damage / 10);
                break;
            case DMG_TYPE.PER_BASED:
                trueDamage = currentAction.Damage * hero.Weapon.weapon.Damage + (Mathf.Floor(hero.PER_Cur / 2)) +
                             hero.Hero.damage * (currentAction.Damage / 10);
                break;
        }
    }

    /// <summary>
    /// Heals every target by trueDamage, whatever its will_get_damage flag, and spawns hit effects
    /// on each pass.
    /// </summary>
    protected void DoHealTarget()
    {
        foreach (var target in targets)
        {
            BattleHero targetCont = target.GetComponent<BattleHero>();
            CountDamage();
            targetCont.Healing(trueDamage);
            MakeHitEffect();
        }
    }

    /// <summary>
    /// Sets the animator's Stance parameter to the action's stance. ReturnStance restores the
    /// weapon's stance, which needs weapon to be set.
    /// </summary>
    protected void GetStance()
    {
        animator.SetInteger("Stance", currentAction.Stance_ID);
    }

    protected void ReturnStance()
    {
        animator.SetInteger("Stance", weapon.Stance_id);
    }

    /// <summary>
    /// Damages a single target. A missed target only has its AnimID reset to 0.
    /// </summary>
    protected void DoDamageOne(GameObject target)
    {
        BattleHero targetCont = target.GetComponent<BattleHero>();
        if (targetCont.will_get_damage)
        {
            CountDamage();
            MakeHitEffect();
            target.GetComponent<Animator>().Play("9_base_pain");
            targetCont.TakeDamage(trueDamage, currentAction.dmgType);
        }
        else
        {
            target.GetComponent<Animator>().SetInteger("AnimID", 0);
        }
    }

    /// <summary>
    /// For each target that was hit, recomputes trueDamage, spawns effects, then damages or heals
    /// according to the action's impact type; CHANGE does nothing here. Missed targets get AnimID
    /// 0.
    /// </summary>
    protected void DoDamage()
    {
        foreach (var target in targets)
        {
            BattleHero targetCont = target.GetComponent<BattleHero>();
            if (targetCont.will_get_damage)
            {
                CountDamage();
                MakeHitEffect();
                if (currentAction.iType == ImpactType.DAMAGE)
                {
                    target.GetComponent<Animator>().Play("9_base_pain");
                    targetCont.TakeDamage(trueDamage, currentAction.dmgType);
                }
                else if (currentAction.iType == ImpactType.HEALING)
                {
                    targetCont.Healing(trueDamage);
                }
                else if (currentAction.iType == ImpactType.CHANGE)
                {
                }
            }
            else
            {
                target.GetComponent<Animator>().SetInteger("AnimID", 0);
            }
        }
    }

    /// <summary>
    /// Takes an instance of prefab from ObjectPoolController.
    /// </summary>
    protected GameObject Get_Eff_Q(GameObject prefab)
    {
        return ObjectPoolController.Instantiate(prefab);
    }

    public void MakeHitSimulation()
    {
        MakeHitEffect();
    }

    /// <summary>
    /// Spawns the action's TargetEffect on each non-null target at its TargetBodyPart, scaled to
    /// the battle controller's scale. Missed targets get the effect shifted 15 units on x and z.
    /// With no TargetEffect set, nothing happens.
    /// </summary>
    protected void MakeHitEffect()
    {
        if (this.currentAction.TargetEffect == null)
            return;
        foreach (var target in targets)
        {
            if ((target != null) && (target.GetComponent<BattleHero>().will_get_damage))
            {
                this.effectsDMG = this.Get_Eff_Q(this.currentAction.TargetEffect.gameObject);
                GameObject targetBodyPart = target.GetComponent<BattleHero>().GetBodyPart(this.currentAction.TargetBodyPart);
                this.effectsDMG.transform.position = targetBodyPart.transform.position;
                this.effectsDMG.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
            }

            if ((target != null) && !(target.GetComponent<BattleHero>().will_get_damage))
            {
                GameObject targetBodyPart = target.GetComponent<BattleHero>().GetBodyPart(this.currentAction.TargetBodyPart);
                this.effectsDMG = this.Get_Eff_Q(this.currentAction.TargetEffect.gameObject);
                this.effectsDMG.transform.position =
                    new Vector3(targetBodyPart.transform.position.x + 15, targetBodyPart.transform.position.y,
                        targetBodyPart.transform.position.z + 15);
                this.effectsDMG.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
            }
        }
    }

    /// <summary>
    /// Works like MakeHitEffect but uses PreDamageEffect, and the shift for missed targets is 2
    /// units on x and z.
    /// </summary>
    protected void MakePreDamageEffect()
    {
        if (this.currentAction.PreDamageEffect == null)
            return;
        foreach (var target in targets)
        {
            if ((target != null) && (target.GetComponent<BattleHero>().will_get_damage))
            {
                this.effectsDMG = this.Get_Eff_Q(this.currentAction.PreDamageEffect.gameObject);
                GameObject targetBodyPart = target.GetComponent<BattleHero>().GetBodyPart(this.currentAction.TargetBodyPart);
                this.effectsDMG.transform.position = targetBodyPart.transform.position;
                this.effectsDMG.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
            }

            if ((target != null) && !(target.GetComponent<BattleHero>().will_get_damage))
            {
                GameObject targetBodyPart = target.GetComponent<BattleHero>().GetBodyPart(this.currentAction.TargetBodyPart);
                this.effectsDMG = this.Get_Eff_Q(this.currentAction.PreDamageEffect.gameObject);
                this.effectsDMG.transform.position =
                    new Vector3(targetBodyPart.transform.position.x + 2, targetBodyPart.transform.position.y,
                        targetBodyPart.transform.position.z + 2);
                this.effectsDMG.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
            }
        }
    }

    /// <summary>
    /// Finds a child named X-WeaponTrail under the equipped weapon, stores it in
    /// hero.trailController and turns it on. RemTrail later fades it.
    /// </summary>
    protected void MakeTrail()
    {
        if (hero.Weapon != null && hero.Weapon.gameObject.transform.Find("X-WeaponTrail") != null)
        {
            hero.trailController = hero.Weapon.gameObject.transform.Find("X-WeaponTrail").gameObject;
            hero.trailController.GetComponent<XWeaponTrail>().Activate();
            hero.trailController.SetActive(true);
        }
    }

    /// <summary>
    /// Stops the trail only when the weapon still has that child and a trail was stored.
    /// </summary>
    protected void RemTrail()
    {
        if (hero.Weapon == null)
            return;
        if (hero.Weapon.gameObject.transform.Find("X-WeaponTrail") == null)
            return;
        if (hero.trailController != null)
            hero.trailController.GetComponent<XWeaponTrail>().StopSmoothly(1);
    }

    /// <summary>
    /// Copies ProjSpeed and spawns the action's Projectile at the caster body part, on the
    /// PlayerLight layer for heroes and EnemyLight otherwise. ProjectileAttacks then moves it.
    /// </summary>
    protected void ChargeSpell()
    {
        //CHARGE SPELL
        this.projSpeed = this.currentAction.ProjSpeed;
        effectsPROJ = this.Get_Eff_Q(currentAction.Projectile);
        effectsPROJ.layer = hero.isHero ? LayerMask.NameToLayer("PlayerLight") : LayerMask.NameToLayer("EnemyLight");
        effectsPROJ.transform.position = new Vector3(
            hero.GetBodyPart(this.currentAction.CasterBodyPart).transform.position.x,
            hero.GetBodyPart(this.currentAction.CasterBodyPart).transform.position.y,
            hero.GetBodyPart(this.currentAction.CasterBodyPart).transform.position.z);
        effectsPROJ.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
    }

    /// <summary>
    /// Destroys the caster and projectile effects through the pool when they are set. The fields
    /// keep their references afterwards.
    /// </summary>
    protected void RemoveProjectile()
    {
        if (effectsPROJ != null)
            ObjectPoolController.Destroy(effectsPROJ);
        if (effectsCAST != null)
            ObjectPoolController.Destroy(effectsCAST);
    }

    /// <summary>
    /// Spawns CasterEffect at the caster body part. With CasterBound it is parented after being
    /// positioned, so it keeps its world spot and then follows the body part.
    /// </summary>
    protected void CasterEffect()
    {
        //CASTER
        if (currentAction.CasterEffect != null)
        {
            effectsCAST = ObjectPoolController.Instantiate(currentAction.CasterEffect.gameObject);
            effectsCAST.transform.position =
                hero.GetBodyPart(currentAction.CasterBodyPart).transform.position;
            effectsCAST.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
            if (currentAction.CasterBound)
            {
                effectsCAST.transform.SetParent(
                    hero.GetBodyPart(currentAction.CasterBodyPart).transform);
            }
        }
    }

    /// <summary>
    /// Parents the caster effect first, then applies the prefab's own rotation and position as
    /// local values, so the prefab's transform acts as an offset from the body part.
    /// </summary>
    protected void CasterWeapon()
    {
        if (currentAction.CasterEffect != null)
        {
            effectsCAST = ObjectPoolController.Instantiate(currentAction.CasterEffect.gameObject);
            effectsCAST.transform.SetParent(hero.GetBodyPart(currentAction.CasterBodyPart).transform);
            effectsCAST.transform.localRotation = currentAction.CasterEffect.gameObject.transform.rotation;
            effectsCAST.transform.localPosition = currentAction.CasterEffect.gameObject.transform.position;
            effectsCAST.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
        }
    }

    /// <summary>
    /// Sets targetPosition to battleCenterPosition when there are several targets, otherwise to the
    /// single target's TargetBodyPart. The list must not be empty, and a target without BattleHero
    /// leaves targetPosition unchanged.
    /// </summary>
    protected void SelectTargetPart()
    {
        if (targets.Count > 1)
        {
            targetPosition = battleCenterPosition;
        }
        else
        {
            GameObject target = targets[0];
            BattleHero targetCont = target.GetComponent<BattleHero>();
            if (targetCont != null)
            {
                targetPosition = targetCont.GetBodyPart(currentAction.TargetBodyPart).transform.position;
            }
        }
    }

    /// <summary>
    /// Like CasterEffect with CasterBound always on: placed at the caster body part, then parented
    /// to it.
    /// </summary>
    protected void HandCasterEffect()
    {
        if (currentAction.CasterEffect != null)
        {
            effectsCAST = ObjectPoolController.Instantiate(currentAction.CasterEffect);
            effectsCAST.transform.position = new Vector3(
                hero.GetBodyPart(currentAction.CasterBodyPart).transform.position.x,
                hero.GetBodyPart(currentAction.CasterBodyPart).transform.position.y,
                hero.GetBodyPart(currentAction.CasterBodyPart).transform.position.z);
            effectsCAST.transform.localScale = KOI.Instance.bManager.battleController.transform.localScale;
            effectsCAST.transform.SetParent(hero.GetBodyPart(currentAction.CasterBodyPart).transform);
        }
    }

    /// <summary>
    /// Moves the projectile toward target at 2 * projSpeed units per second and returns true until
    /// it lands exactly there, so callers loop with yield return null. Example: projSpeed 10 in a
    /// 0.02 s frame moves 0.4 units. target must have a value.
    /// </summary>
    protected bool ProjectileAttacks(Vector3? target)
    {
        Vector3 finish = target.Value;
        Vector3 newPosition = Vector3.MoveTowards(effectsPROJ.transform.position, finish, 2 * projSpeed * Time.deltaTime);
        effectsPROJ.transform.position = newPosition;
        return finish != newPosition;
    }

    /// <summary>
    /// Returns a horizontal stop-short vector: the unit direction from attacker to first target,
    /// times targetOffsetPosition + 1.5 * WeaponLength, with y zeroed. Normalizing happens before y
    /// is zeroed, so a height difference shortens the vector. Example: straight along x with offset
    /// 2 and length 2 gives (5, 0, 0), which callers subtract from the target position. Needs a
    /// target and an equipped weapon.
    /// </summary>
    protected Vector3 GetOffsetPosition()
    {
        GameObject target = GetFirstTarget();
        Vector3 offsetPosition = target.transform.position - transform.position;
        offsetPosition.Normalize();
        offsetPosition.Set(offsetPosition.x * (hero.targetOffsetPosition + hero.Weapon.weapon.WeaponLength * 1.5f), 0,
            offsetPosition.z * (hero.targetOffsetPosition + hero.Weapon.weapon.WeaponLength * 1.5f));
        return offsetPosition;
    }

    /// <summary>
    /// Returns null for a missing or empty list. Otherwise it also records the first target as
    /// BattleController.Inst.currentSelectedTarget, so every call has that side effect.
    /// </summary>
    protected GameObject GetFirstTarget()
    {
        if (targets == null || targets.Count == 0)
        {
            return null;
        }

        BattleController.Inst.currentSelectedTarget = targets[0].GetComponent<HeroController>();
        return targets[0];
    }
}

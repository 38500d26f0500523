/*
 * Drives one combatant in a turn-based battle. InitHero builds the hero's weapon, device, magic
 * and skill objects and records their action lists. A small state machine is then stepped by
 * UpdateState, which runs the current state's Act and then its Reason. ChargingState charges until
 * the hero is ready. ActionState runs a whole turn: start-of-turn buffs, an action chosen by menu
 * or at random, the attack coroutine, point costs and end-of-turn buffs. The chosen action lives
 * in the attack field, which ActionState polls and ResetAttack clears, while death hides the HUD
 * and switches to the dead state before the battle controller re-checks the fight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class HeroController : MonoBehaviour {
    public BattleHero hero;
    public Animator animator;
    [HideInInspector]
    public AttackController attack;
    public ItemContainer itemContainer;
    public float deathTiming = 3f;

    /// <summary>
    /// Side flag set once by InitHero, true for the player's side; it picks light layers, menu
    /// selection calls, selectability and which side targets come from.
    /// </summary>
    private bool player;
    private GameObject target;

    /// <summary>
    /// Holds one instance of each state, filled by InitStates; SetCurrentState looks states up
    /// here, so a HeroState without an entry throws KeyNotFoundException.
    /// </summary>
    private Dictionary<HeroState, IHeroState> states = new Dictionary<HeroState, IHeroState>();
    private IHeroState currentState;
    public BattleController battleController;
    private CombatMenu combatMenu;
    private bool readyForAction = false;
    private List<Action<int>> attackActions = new List<Action<int>>();
    private DefendController defendController;
    /// <summary>
    /// Action lists in the order weapon, device, magic, skill, then items, with an entry only for
    /// each part the hero has, so a list's position depends on what is equipped.
    /// </summary>
    private List<List<HeroDataModel.Action>> heroActions = new List<List<HeroDataModel.Action>>();
    /// <summary>
    /// Active buffs; ApplyBuff appends, while ActivateBuff and DispelledBuffs drop entries that
    /// have come to compare equal to null.
    /// </summary>
    public List<BuffController> buffs = new List<BuffController>();
    public HeroHUD hud;
    public HeroDataModel.Action currentAction;
    public string preview_animation;

    // Use this for initialization
    void Start() {
        // InitHero reads hero, so this must have run (or hero been assigned) before InitHero is
        // called.
        animator = GetComponent<Animator>();
        hero = GetComponent<BattleHero>();
    }

    public void InitHero(bool isPlayer) {
        // The side is stored before any Create call because those read player to choose the light
        // layer of each spawned object.
        player = hero.isHero = isPlayer;
        // The BattleHero invokes this callback on death, which starts the death animation and
        // coroutine below.
        hero.onHeroDeath = DeathAction;
        if (hero.Hero.Weapon) {
            CreateWeapon(hero.Hero.Weapon);
            heroActions.Add(hero.Weapon.weapon.actions);
        }
        if (hero.Hero.Device) {
            CreateDevice(hero.Hero.Device);
            heroActions.Add(hero.device.Device.actions);
        }
        if (hero.Hero.Magic) {
            CreateMagic(hero.Hero.Magic);
            heroActions.Add(hero.battleMagic.magic.actions);
        }
        if (hero.Hero.skill) {
            CreateSkill(hero.Hero.skill);
            heroActions.Add(hero.battleSkill.skill.actions);
        }
        // Items go last, so heroActions[Count - 1] is the item list here; their availability is
        // computed once now and read later by SelectItemAction.
        if (itemContainer != null) {
            heroActions.Add(itemContainer.items.Select(x => x.Item.Action).ToList());
            SetActionsAvailability(heroActions[heroActions.Count - 1]);
        }

        // Entries sit at positions 0 weapon, 1 device, 2 item.
        attackActions.Add(SelectWeaponAction);
        attackActions.Add(SelectDeviceAction);
        attackActions.Add(SelectItemAction);
        combatMenu = FindObjectOfType<CombatMenu>();
        // The states must exist before currentState is read from the dictionary below; every hero
        // begins in the charging state.
        InitStates();
        battleController = FindObjectOfType<BattleController>();
        currentState = states[HeroState.Charge];
    }

    public HeroHUD HUD {
        get { return hud; }
        set { hud = value; }
    }

    /// <summary>
    /// Calling this again replaces every state object; the shown states keep no data of their own,
    /// so nothing is lost.
    /// </summary>
    private void InitStates() {
        states[HeroState.Charge] = new ChargingState();
        states[HeroState.Action] = new ActionState();
        states[HeroState.Deth] = new DethState();
        states[HeroState.EndBattle] = new EndBattle();
    }

    private void CreateWeapon(Weapon weapon) {
        if (weapon == null) {
            weapon = eMachine.Instance.defaultWeapon;
        }
        Debug.Log("Creating " + weapon.name + " at " + Time.time + "object name:" + weapon.ToString());
        GameObject playerWeapon = Instantiate(weapon.prefab.gameObject);
        // Enemy gear goes on the EnemyLight layer and player gear on PlayerLight, the same rule
        // CreateDevice and CreateMagic use.
        playerWeapon.layer = !player ? LayerMask.NameToLayer("EnemyLight") : LayerMask.NameToLayer("PlayerLight");
        BattleWeapon battleWeapon = playerWeapon.GetComponent<BattleWeapon>();
        battleWeapon.weapon = weapon;
        hero.Weapon = battleWeapon;
        // The weapon hangs from the body part named by its attach position, or from this
        // controller's root when the hero has no such part.
        GameObject part = hero.GetBodyPart(weapon.attachPosition);
        if (part) {
            playerWeapon.transform.SetParent(part.transform);
        } else {
            Debug.LogWarning("No doby part " + weapon.attachPosition);
            playerWeapon.transform.SetParent(transform);
        }
        playerWeapon.transform.localPosition = battleWeapon.transform.position;
        playerWeapon.transform.localRotation = battleWeapon.transform.rotation;
        playerWeapon.transform.localScale = battleWeapon.transform.lossyScale;
        // A stance name switches the hero's animator into that stance both by playing the state
        // and by setting the Stance integer parameter.
        if (battleWeapon.weapon.Stance_name != null) {
            hero.anim.Play(battleWeapon.weapon.Stance_name);
            hero.anim.SetInteger("Stance", battleWeapon.weapon.Stance_id);
        }
    }

    private void CreateDevice(Device device) {
        GameObject playerDevice = Instantiate(device.prefab);
        playerDevice.layer = !player ? LayerMask.NameToLayer("EnemyLight") : LayerMask.NameToLayer("PlayerLight");
        BattleDevice battleDevice = playerDevice.GetComponent<BattleDevice>();
        // Device prefabs may lack the BattleDevice component; one is added so hero.device is
        // always set after this call.
        if (battleDevice == null) {
            battleDevice = playerDevice.AddComponent<BattleDevice>();
        }
        battleDevice.Device = device;
        hero.device = battleDevice;
        // The device is parented to the hero's D_Holder, and the prefab asset's own position and
        // rotation are reused as its local offset.
        playerDevice.transform.SetParent(hero.D_Holder.transform);
        playerDevice.transform.localPosition = device.prefab.transform.position;
        playerDevice.transform.localRotation = device.prefab.transform.rotation;
    }

    private void CreateMagic(Magic magic) {
        BattleMagic battleMagic = hero.gameObject.GetComponent<BattleMagic>();
        // The magic visual is optional; the BattleMagic component is put on the hero's object
        // whether or not a prefab exists.
        if (magic.prefab != null) {
            GameObject playerMagic = Instantiate(magic.prefab);
            playerMagic.layer = !player ? LayerMask.NameToLayer("EnemyLight") : LayerMask.NameToLayer("PlayerLight");
            playerMagic.transform.SetParent(hero.Hand_L.transform);
            playerMagic.transform.localPosition = magic.prefab.transform.position;
            playerMagic.transform.localRotation = magic.prefab.transform.rotation;
        }
        if (battleMagic == null) {
            battleMagic = hero.gameObject.AddComponent<BattleMagic>();
        }
        battleMagic.magic = magic;
        hero.battleMagic = battleMagic;
    }

    private void CreateSkill(Skill skill) {
        // Skills have no visual; an existing BattleSkill on the hero is reused, otherwise one is
        // added.
        BattleSkill battleSkill = hero.gameObject.GetComponent<BattleSkill>();
        if (battleSkill == null) {
            battleSkill = hero.gameObject.AddComponent<BattleSkill>();
        }
        battleSkill.skill = skill;
        hero.battleSkill = battleSkill;
    }

    public bool IsHero() {
        return player;
    }

    /// <summary>
    /// Shared by every controller, so setting it changes IsSelectable for all heroes at once.
    /// </summary>
    public static TargetSelection currentTargets = TargetSelection.NONE;
    public bool IsSelectable() {
        // A dead hero can be picked only when the current mode targets downed heroes.
        if (IsDead()) {
            if (currentTargets == TargetSelection.DOWN) {
                return true;
            } else {
                return false;
            }
        } else {
            // Group modes and the enum's default value leave no single living hero selectable.
            if (currentTargets == TargetSelection.ALL_FRIENDS || currentTargets == TargetSelection.ALL_FOES || currentTargets == default(TargetSelection)) {
                return false;
            } else if (currentTargets == TargetSelection.NONE) {
                return !player;
            } else if (currentTargets == TargetSelection.FRIEND && player) {
                return true;
            } else if (currentTargets == TargetSelection.FOE && !player) {
                return true;
            } else {
                return false;
            }
        }
    }

    public void InitActionsMenu() {
        combatMenu.SetDefendCallback(SelectDefendAction);
    }

    public void SetCurrentState(HeroState state) {
        currentState = states[state];
    }

    public IEnumerator UpdateState() {
        yield return StartCoroutine(currentState.Act(this));
        yield return StartCoroutine(currentState.Reason(this));
    }
    
    /// <summary>
    /// Builds a short label such as "STR(12)" for Strength and 12; a parameter not listed here
    /// yields an empty string.
    /// </summary>
    public string GetParamName(CharacterParams param, float val) {
        string name = string.Empty;
        switch (param) {
            case CharacterParams.Strength:
                name = "STR(" + val + ")";
                break;
            case CharacterParams.Dexterity:
                name = "DEX(" + val + ")";
                break;
            case CharacterParams.Mind:
                name = "MND(" + val + ")";
                break;
            case CharacterParams.Will:
                name = "WIL(" + val + ")";
                break;
            case CharacterParams.Perception:
                name = "PER(" + val + ")";
                break;
            case CharacterParams.Ep:
                name = "EP(" + val + ")";
                break;
        }
        return name;
    }

    public string GetOneParamText(HeroDataModel.Action action) {
        string text = string.Empty;
        // Available actions yield an empty string; a blocked one yields a line like ">Slash is
        // blocked. STR(12) DEX(8) \n" listing every requirement, met or not.
        if (!hero.IsActionAvailable(action)) {
            text = ">" + text + action.Name + " is blocked. ";
            for (int i = 0; i < action.paramRequirements.Count; i++) {
                text = text + GetParamName(action.paramRequirements[i].paramName, action.paramRequirements[i].paramValue) + " ";
            }
            text += "\n";
        }
        return text;
    }

    /// <summary>
    /// Lines appear in weapon, device, magic, skill order; item actions are not included.
    /// </summary>
    public string ShowBlockedActions() {
        string abilities = string.Empty;
        if (hero.Weapon != null) {
            foreach (HeroDataModel.Action action in hero.Weapon.weapon.actions) {
                abilities += GetOneParamText(action);
            }
        }
        if (hero.device != null) {
            foreach (HeroDataModel.Action action in hero.device.Device.actions) {
                abilities += GetOneParamText(action);
            }
        }
        if (hero.battleMagic != null) {
            foreach (HeroDataModel.Action action in hero.battleMagic.magic.actions) {
                abilities += GetOneParamText(action);
            }
        }
        if (hero.battleSkill != null) {
            foreach (HeroDataModel.Action action in hero.battleSkill.skill.actions) {
                abilities += GetOneParamText(action);
            }
        }
        return abilities;
    }

    public void SelectAnyAction(HeroDataModel.Action action) {
        // Unlike the index-based selectors, this one also binds the attack to this controller
        // through SetHero.
        attack = ActionManager.SelectAttack(this, null, action);
        attack.SetTargets(GetTarget());
        attack.SetHero(this);
    }

    /// <summary>
    /// The index is into the weapon's action list and must be in range; when the action is
    /// unavailable, currentAction is still recorded but attack is not set, so ActionState keeps
    /// waiting for a choice.
    /// </summary>
    public void SelectWeaponAction(int index) {
        if (hero.Weapon == null) {
            attack = null;
            Debug.LogWarning("Hero have no Weapon");
            return;
        }
        HeroDataModel.Action action = hero.Weapon.weapon.actions[index];
        currentAction = action;
        if (!hero.IsActionAvailable(action)) {
            return;
        }
        attack = ActionManager.SelectAttack(this, null, action);
        attack.SetTargets(GetTarget());
    }

    public void SelectMagicAction(int index) {
        if (hero.battleMagic == null) {
            Debug.LogWarning("Hero have no battleMagic");
            attack = null;
            return;
        }
        HeroDataModel.Action action = hero.battleMagic.magic.actions[index];
        currentAction = action;
        if (!hero.IsActionAvailable(action)) {
            return;
        }
        attack = ActionManager.SelectAttack(this, null, action);
        attack.SetTargets(GetTarget());
    }

    public void SelectItemAction(int index) {
        // With a container, the index picks an item and replaces hero.battleItem; without one, the
        // previously set battleItem is used.
        if (itemContainer != null) {
            hero.battleItem = itemContainer.items[index];
        }
        if (hero.battleItem == null) {
            Debug.LogWarning("Hero have no battleItem");
            attack = null;
            return;
        }
        var action = hero.battleItem.Item.Action;
        currentAction = action;
        // This reads the availability cached by SetActionsAvailability during InitHero, not a
        // fresh IsActionAvailable check.
        if (!action.AvailableForThisHero) {
            return;
        }
        // The item is consumed before the attack is built, on selection rather than when the
        // attack runs.
        hero.battleItem.UseItem();
        attack = ActionManager.SelectAttack(this, null, action);
        attack.SetTargets(GetTarget());
    }

    public void SelectDeviceAction(int index) {
        if (hero.device == null) {
            attack = null;
            Debug.LogWarning("Hero have no device");
            return;
        }
        HeroDataModel.Action action = hero.device.Device.actions[index];
        currentAction = action;
        if (!hero.IsActionAvailable(action)) {
            return;
        }
        attack = ActionManager.SelectAttack(this, null, action);
        attack.SetTargets(GetTarget());
    }

    /// <summary>
    /// The DefendController is looked up or added once and reused for later defend choices.
    /// </summary>
    public void SelectDefendAction() {
        if (!defendController) {
            defendController = GetComponent<DefendController>();
        }
        if (!defendController) {
            defendController = gameObject.AddComponent<DefendController>();
        }
        attack = defendController;
        attack.SetHero(this);
    }

    public void SelectSkillAction(int index) {
        if (hero.battleSkill == null) {
            attack = null;
            Debug.LogWarning("Hero have no battleSkill");
            return;
        }
        HeroDataModel.Action action = hero.battleSkill.skill.actions[index];
        if (!hero.IsActionAvailable(action)) {
            return;
        }
        attack = ActionManager.SelectAttack(this, null, action);
        attack.SetTargets(GetTarget());
    }

    /// <summary>
    /// Alive and IsDead are exact opposites; an HP of exactly 0 counts as dead.
    /// </summary>
    public bool Alive() {
        return hero.HP_Cur > 0;
    }

    /// <summary>
    /// Weapon actions are considered when a weapon is equipped. Mages add magic and everyone else
    /// adds device actions; skill actions are added for all. Only actions the hero can currently
    /// afford are kept.
    /// </summary>
    public void SelectHeroRandomAction() {
        var actions = new List<HeroDataModel.Action>();
        if (hero.Hero.weapon != null)
        foreach (var action in hero.Hero.weapon.actions) {
            if (hero.IsActionAvailable(action)) {
                actions.Add(action);
            }
        }
        if (hero.Hero.isMage && hero.Hero.magic != null) {
            foreach (var action in hero.Hero.magic.actions) {
                if (hero.IsActionAvailable(action)) {
                    actions.Add(action);
                }
            }
        }
        if (!hero.Hero.isMage && hero.Hero.device != null) {
            foreach (var action in hero.Hero.device.actions) {
                if (hero.IsActionAvailable(action)) {
                    actions.Add(action);
                }
            }
        }
        if (hero.Hero.skill != null) {
            foreach (var action in hero.Hero.skill.actions) {
                if (hero.IsActionAvailable(action)) {
                    actions.Add(action);
                }
            }
        }
        if (actions.Count > 0) {
            // The integer Range excludes its upper bound, so each available action has equal odds;
            // with three actions the index is 0, 1 or 2.
            var index = UnityEngine.Random.Range(0, actions.Count);
            attack = ActionManager.SelectAttack(this, null, actions[index]);
            attack.SetTargets(GetTarget());
        } else {
            // With nothing affordable the hero defends; inside ActionState, ActivatePlayer has
            // just made this controller the current active hero.
            eMachine.Instance.battler.currentActiveHero.SelectDefendAction();
        }
    }

    public void ActivatePlayer() {
        // The active hero is set before positions are reset and targets updated, so target lists
        // are built for this actor.
        battleController.currentActiveHero = this;
        battleController.HideAllPositionsAndResetTarget();
        battleController.UpdateTargets();
        if (player) {
            combatMenu.SelectPlayerHero(battleController.GetIndexOfPlayerHero(this));
        } else {
            combatMenu.SelectEnemyHero(battleController.GetIndexOfEnemyHero(this));
        }
        // Only player heroes show the turn banner and player controls; enemy turns hide the
        // controls.
        if (this.IsHero()) {
             battleController.EMCH.ShowTurnText(hero.Hero.name);
             battleController.EMCH.ShowHidePControls(true);
        } else {
            battleController.EMCH.ShowHidePControls(false);
        }
        hud.bindedHeroPosition.Hide();
        battleController.EMCH.UseTurnSelector();
        // Each action container re-installs its pad for the newly active hero.
        foreach (var context in MonoSingleton<CombatMenu>.Inst.ActionContainers) {
            context.InstalVPad();
        }
    }

    public void DeactivatePlayer() {
        if (player) {
            combatMenu.DeselectPlayerHero(battleController.GetIndexOfPlayerHero(this));
        } else {
            combatMenu.DeselectEnemyHero(battleController.GetIndexOfEnemyHero(this));
        }
        battleController.EMCH.HideTurnText();
        battleController.EMCH.ShowHidePControls(false);
        battleController.EMCH.UnuseTurnSelector();
    }

    public void ResetAttack() {
        // Clearing attack is what makes ActionState.Reason send the hero back to charging.
        attack = null;
        MonoSingleton<CombatMenu>.Inst.SetCurrentItem(null);
    }

    /// <summary>
    /// Constant buffs take effect once, here; other buffs are applied each matching turn stage by
    /// ActivateBuff.
    /// </summary>
    public void ApplyBuff(BuffController buff) {
        buffs.Add(buff);
        if (buff.GetBuff().isConstant) {
            hero.ApplyBuff(buff.GetBuff());
        }
        HUD.buffItems.SetBuffsIcon(buffs);
    }

    public IEnumerator Appear() {
        Vector3 targetPosition = transform.position;
        var walkComponent = GetComponent<WalkController>();
        Vector3 startPosition = targetPosition;
        // With a stage, the hero starts at its challenger spawn point, or at its own spot if none,
        // so no walk happens; without a stage it starts 20 units out, for example an enemy at x =
        // 5 starts at x = 25 and a player at x = -15.
        if (NewBattleStage.CurrentStage != null) {
            if (NewBattleStage.CurrentStage.ChallengerSpawnPoint != null) {
                startPosition = NewBattleStage.CurrentStage.ChallengerSpawnPoint.position;
            }
        } else {
            startPosition.x = !IsHero() ? startPosition.x + 20 : startPosition.x - 20;
        }
        battleController.EMCH.newChallenger.SetActive(true);
        if (walkComponent) {
            // The hero is moved to the start point only when it can walk; otherwise it stays where
            // it is.
            transform.position = startPosition;
            yield return StartCoroutine(walkComponent.MoveToTarget(hero.MovementType, 0.1f, targetPosition, hero.WalkSpeed / 3, 0));
        }
        // The challenger banner stays up for two seconds after any walk finishes.
        yield return new WaitForSeconds(2);
        battleController.EMCH.newChallenger.SetActive(false);
    }

    void DeathAction() {
        if (animator != null) {
            // Range(1, 5) returns 1 to 4, so each of the four down animations has equal odds.
            switch (UnityEngine.Random.Range(1, 5)) {
                case 1:
                animator.Play("99_down_male1");
                break;
                case 2:
                animator.Play("99_down_female1");
                break;
                case 3:
                animator.Play("99_down_female2");
                break;
                case 4:
                default:
                animator.Play("99_down_male2");
                break;
            }
        }
        // Events are cleared before the coroutine starts so the dead hero triggers none of them
        // during the death sequence.
        hero.ClearEvents();
        StartCoroutine(DeathActionCoroutine());
    }

    private IEnumerator DeathActionCoroutine() {
        if (!IsHero()) {
            battleController.AddDefeatedEnemies(hero);
        }
        // When the battle has a spare hero, the DeathAction flag is held for deathTiming seconds,
        // 3 by default.
        bool haveSpare = battleController.HaveSpare(this);
        if (haveSpare) {
            battleController.DeathAction = true;
            yield return new WaitForSeconds(deathTiming);
            battleController.DeathAction = false;
        }
        if (HeroHUD.currentHeroHUD != null) {
            HeroHUD.currentHeroHUD.Disable();
        }
        hud.HideHUD();
        // The dead state is set before the battle controller checks containers and combat state,
        // so those checks see this hero as dead.
        currentState = states[HeroState.Deth];
        yield return StartCoroutine(MonoSingleton<BattleController>.Inst.CheckHeroesContainer(this));
        MonoSingleton<BattleController>.Inst.CheckCombatState();
    }

    /// <summary>
    /// attack must already be set, since the target mode comes from its current action; a mode not
    /// listed below returns an empty list.
    /// </summary>
    List<GameObject> GetTarget() {
        var targets = new List<GameObject>();
        switch (attack.GetCurrentAction().TargetsAvailable) {
            case TargetSelection.ALL_FOES:
                targets.AddRange(battleController.GetEnemies(player).Select(x => x.gameObject).ToArray());
                break;
            // TARGET and FOE take one target the same way; FRIEND passes the inverted side flag to
            // GetOneTarget.
            case TargetSelection.TARGET:
                targets.Add(GetOneTarget(player));
                break;
            case TargetSelection.FOE:
                targets.Add(GetOneTarget(player));
                break;
            case TargetSelection.FRIEND:
                targets.Add(GetOneTarget(!player));
                break;
            case TargetSelection.ALL_FRIENDS:
                targets.AddRange(battleController.GetAlies(player).Select(x => x.gameObject).ToArray());
                break;
            case TargetSelection.SELF:
                targets.Add(gameObject);
                break;
            case TargetSelection.ALL:
                // Only the ALL mode filters out null entries from the ally and enemy lists.
                targets.AddRange(battleController.GetAlies().Where(x => x != null).
                    Select(x => x.gameObject).ToArray());
                targets.AddRange(battleController.GetEnemies().Where(x => x != null).
                    Select(x => x.gameObject).ToArray());
                break;
        }
        return targets;
    }

    /// <summary>
    /// The parameter shadows the player field and is the side flag passed in by GetTarget.
    /// </summary>
    private GameObject GetOneTarget(bool player) {
        GameObject target = null;
        // Enemy-side heroes always target at random; player heroes use the battle's current target
        // and fall back to random when none is set.
        if (!IsHero()) {
            target = battleController.GetRandomTarget(player).gameObject;
        } else {
            target = battleController.GetCurrentTarget();
            if (!target) {
                target = battleController.GetRandomTarget(player).gameObject;
            }
        }
        return target;
    }

    public IEnumerator ActivateBuff(TurnStage turn) {
        // For each buff acting on this turn stage, a non-constant buff plays its effect and
        // applies again; a constant one loses one use, and at zero uses its effect is removed from
        // the hero.
        foreach (var buff in buffs) {
            if (buff.GetBuff().actsOn == turn) {
                if (buff != null) {
                    if (!buff.GetBuff().isConstant) {
                        // The effect plays at the position of the buff's target body part and
                        // finishes before the stat change is applied.
                        yield return StartCoroutine(buff.ShowBuffEffect(hero.GetBodyPart(buff.GetBuff().targetBodyPart).transform.position));
                        hero.ApplyBuff(buff.GetBuff());
                    }
                }
                if (buff.GetBuff().isConstant) {
                    buff.DecreaseAmount();
                }
                if (buff.GetAmount() <= 0) {
                    hero.RemoveBuff(buff.GetBuff());
                }
                buff.CheckBuff();
            }
        }
        // Waiting one frame lets any Destroy issued during the loop complete, since Unity destroys
        // objects at the end of the frame, before icons refresh and null entries are dropped.
        yield return null;
        HUD.buffItems.SetBuffsIcon(buffs);
        buffs.RemoveAll(x => x == null);
    }

    public void DispelledBuffs() {
        // Only dispellable buffs are removed from the hero and notified; the others stay in the
        // list.
        foreach (var buff in buffs) {
            if (buff.GetBuff().canBeDispelled) {
                hero.RemoveBuff(buff.GetBuff());
                buff.Dispalled();
            }
        }
        buffs.RemoveAll(x => x == null);
    }

    public bool IsDead() {
        return hero.HP_Cur <= 0;
    }

    /// <summary>
    /// Stores each action's current availability on the action itself and resets its amount.
    /// </summary>
    private void SetActionsAvailability(List<HeroDataModel.Action> actions) {
        foreach (var action in actions) {
            action.AvailableForThisHero = hero.IsActionAvailable(action);
            action.ResetAmount();
        }
    }
}

public class ChargingState : IHeroState {
    public ChargingState() {
    }

    /// <summary>
    /// Charging advances once per UpdateState call.
    /// </summary>
    public IEnumerator Act(HeroController hero) {
        hero.hero.Charge();
        yield return null;
    }

    public IEnumerator Reason(HeroController hero) {
        // When the hero is ready, the next UpdateState runs ActionState.
        if (hero.hero.ReadyForAction()) {
            hero.SetCurrentState(HeroState.Action);
        }
        yield break;
    }
}

public class ActionState : IHeroState {
    public ActionState() {
    }

    /// <summary>
    /// UpdateState reads currentState again before calling Reason, so if Act switched to the dead
    /// state, DethState.Reason runs instead; otherwise ResetAttack has cleared attack and this
    /// sends the hero back to charging.
    /// </summary>
    public IEnumerator Reason(HeroController hero) {
        if (hero.attack == null) {
            hero.SetCurrentState(HeroState.Charge);
        }
        yield break;
    }

    public IEnumerator Act(HeroController hero) {
        // Each turn grants EP equal to a fifth of current WIL, rounded down: WIL 23 gives 4, and
        // WIL 4 gives 0.
        hero.hero.EP_Cur += Mathf.Floor(hero.hero.WIL_Cur / 5);
        hero.HUD.ShowSelectedHighlight(true);
        yield return hero.StartCoroutine(hero.ActivateBuff(TurnStage.BEGIN));
        // A start-of-turn buff can kill the hero, which ends the turn before any action is chosen.
        if (hero.hero.HP_Cur <= 0) {
            hero.SetCurrentState(HeroState.Deth);
            hero.HUD.ShowSelectedHighlight(false);
            yield break;
        }
        hero.ActivatePlayer();
        SelectAction(hero);
        MonoSingleton<CombatMenu>.Inst.DeactivateRaycastBlocker();
        // Player heroes wait frame by frame until a menu callback sets attack; AI and auto-battle
        // heroes have already chosen in SelectAction, so this loop never waits for them.
        while (hero.IsHero() && hero.attack == null) {
            yield return null;
        }
        MonoSingleton<CombatMenu>.Inst.ActivateRaycastBlocker();
        // Readiness is checked again after the choice; if the hero is no longer ready, no attack
        // runs but the turn still ends normally.
        if (hero.hero.ReadyForAction()) {
            if (hero.attack != null) {
                yield return hero.StartCoroutine(hero.attack.Attack());
                HeroDataModel.Action action = hero.attack.GetCurrentAction();
                if (action != null) {
                    // Costs are paid only after the attack coroutine finishes, and only when the
                    // attack reports an action; defend may report none.
                    hero.hero.UsePoints(action.AP_Cost, action.HP_Cost, action.EN_Cost);
                }
            } else {
                Debug.LogError("Hero " + hero.name + " attack is null");
            }
        }
        // The attack is cleared and the player deactivated before end-of-turn buffs run.
        hero.ResetAttack();
        hero.DeactivatePlayer();
        yield return hero.StartCoroutine(hero.ActivateBuff(TurnStage.END));
        if (hero.hero.HP_Cur <= 0) {
            hero.SetCurrentState(HeroState.Deth);
        }
        hero.HUD.ShowSelectedHighlight(false);
    }

    private void SelectAction(HeroController hero) {
        // Player heroes use the menu unless auto battle is on, in which case they pick at random
        // like enemies.
        if (hero.IsHero() && !CombatMenu.AutoBattle) {
            hero.InitActionsMenu();
        } else {
            hero.SelectHeroRandomAction();
        }
    }
}

public class DethState : IHeroState {
    public DethState() {
    }

    /// <summary>
    /// The dead state does nothing and its Reason never switches, so a dead hero stays in this
    /// state.
    /// </summary>
    public IEnumerator Act(HeroController hero) {
        yield return null;
    }

    public IEnumerator Reason(HeroController hero) {
        yield return null;
    }
}

using UnityEngine;

/// <summary>
/// A fighter's battle state: the Character it plays, its equipment, body parts and the current
/// (*_Cur) stats that actions and buffs change during the fight. SetHero fills the stats from the
/// Character; HeroController drives the turns.
/// </summary>
public class BattleHero : MonoBehaviour
{
    /// <summary>
    /// A turn starts once the charge gauge reaches this value.
    /// </summary>
    private const float FullCharge = 100f;

    public Character Hero;

    public BattleWeapon Weapon;
    public BattleDevice device;
    public BattleMagic battleMagic;
    public BattleSkill battleSkill;
    /// <summary>
    /// The item chosen for the current item action. Runtime only: a serialized plain object would
    /// never be null, and HeroController tests it for null.
    /// </summary>
    [System.NonSerialized]
    public BattleItem battleItem;

    public Animator anim;

    [Header("Body parts")]
    public GameObject Head;
    public GameObject Body;
    public GameObject W_Holder;
    public GameObject Hand_L;
    public GameObject Hand_R;
    public GameObject D_Holder;
    public GameObject Special;
    public GameObject itemDummy;
    public GameObject trailController;

    [Header("Current stats")]
    public float HP_Cur;
    public float EP_Cur;
    public float STR_Cur;
    public float DEX_Cur;
    public float PER_Cur;
    public float MND_Cur;
    public float WIL_Cur;
    public float LCK_Cur;
    public float ACC_Cur;
    public float EVA_Cur;
    public float DEF_Cur;
    public float DMG_Cur;
    public float SPD_Cur;
    public float TECH_Cur;
    private float CHA_Cur;
    private float MOR_Cur;
    /// <summary>
    /// The charge gauge (CharacterParams.Ap): Charge fills it, a turn starts at FullCharge, UsePoints
    /// empties it.
    /// </summary>
    private float charge;

    [Header("Movement")]
    public MovementType MovementType;
    public float WalkSpeed;
    public float JumpHeight;
    public float targetOffsetPosition;

    public bool isBoss;
    public bool isHero;
    public bool will_get_damage;
    /// <summary>
    /// The marker the current animation last reached ("charge", "shot", "damage", "idle"...); set by
    /// animation events through SetProgress. Attack controllers wait on it.
    /// </summary>
    public string progressActionID;

    public System.Action onHeroDeath;

    void Awake()
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Binds the character and starts every current stat at its base value.
    /// </summary>
    public void SetHero(Character character)
    {
        Hero = character;
        HP_Cur = BaseParam(CharacterParams.Hp);
        EP_Cur = BaseParam(CharacterParams.Ep);
        STR_Cur = BaseParam(CharacterParams.Strength);
        DEX_Cur = BaseParam(CharacterParams.Dexterity);
        PER_Cur = BaseParam(CharacterParams.Perception);
        MND_Cur = BaseParam(CharacterParams.Mind);
        WIL_Cur = BaseParam(CharacterParams.Will);
        LCK_Cur = BaseParam(CharacterParams.Luck);
        CHA_Cur = BaseParam(CharacterParams.Charizma);
        ACC_Cur = BaseParam(CharacterParams.Acc);
        EVA_Cur = BaseParam(CharacterParams.Eva);
        DEF_Cur = BaseParam(CharacterParams.Defense);
        DMG_Cur = BaseParam(CharacterParams.Damage);
        SPD_Cur = BaseParam(CharacterParams.Speed);
        TECH_Cur = BaseParam(CharacterParams.Tech);
        MOR_Cur = BaseParam(CharacterParams.Morale);
        charge = 0;

        MovementType = character.moveSyle;
        WalkSpeed = character.walkSpeed;
        JumpHeight = character.jumpHeight;
    }

    /// <summary>
    /// Base value of a stat: the character's own value plus its personal upgrades (pData); the
    /// derived stats, HP and EP include the rank bonus as the Character properties compute it.
    /// </summary>
    private float BaseParam(CharacterParams param)
    {
        PersonalData p = Hero.pData;
        bool up = p != null;
        switch (param)
        {
            case CharacterParams.Hp: return Hero.HPBase;
            case CharacterParams.Ep: return Hero.EPBase;
            case CharacterParams.Ap: return 0;
            case CharacterParams.Strength: return Hero.strength + (up ? p.strength : 0);
            case CharacterParams.Dexterity: return Hero.dexterity + (up ? p.dexterity : 0);
            case CharacterParams.Perception: return Hero.perception + (up ? p.perception : 0);
            case CharacterParams.Mind: return Hero.mind + (up ? p.mind : 0);
            case CharacterParams.Will: return Hero.will + (up ? p.will : 0);
            case CharacterParams.Charizma: return Hero.charizma + (up ? p.charizma : 0);
            case CharacterParams.Luck: return Hero.luck + (up ? p.luck : 0);
            case CharacterParams.Damage: return Hero.Damage + (up ? p.damage : 0);
            case CharacterParams.Acc: return Hero.Acc + (up ? p.acc : 0);
            case CharacterParams.Defense: return Hero.Defense + (up ? p.defense : 0);
            case CharacterParams.Eva: return Hero.Eva + (up ? p.eva : 0);
            case CharacterParams.Tech: return Hero.Tech + (up ? p.tech : 0);
            case CharacterParams.Speed: return Hero.Speed + (up ? p.speed : 0);
            case CharacterParams.Morale: return Hero.MoraleBase;
        }
        return 0;
    }

    public float GetParam(CharacterParams param)
    {
        switch (param)
        {
            case CharacterParams.Hp: return HP_Cur;
            case CharacterParams.Ep: return EP_Cur;
            case CharacterParams.Ap: return charge;
            case CharacterParams.Strength: return STR_Cur;
            case CharacterParams.Dexterity: return DEX_Cur;
            case CharacterParams.Perception: return PER_Cur;
            case CharacterParams.Mind: return MND_Cur;
            case CharacterParams.Will: return WIL_Cur;
            case CharacterParams.Charizma: return CHA_Cur;
            case CharacterParams.Luck: return LCK_Cur;
            case CharacterParams.Damage: return DMG_Cur;
            case CharacterParams.Acc: return ACC_Cur;
            case CharacterParams.Defense: return DEF_Cur;
            case CharacterParams.Eva: return EVA_Cur;
            case CharacterParams.Tech: return TECH_Cur;
            case CharacterParams.Speed: return SPD_Cur;
            case CharacterParams.Morale: return MOR_Cur;
        }
        return 0;
    }

    /// <summary>
    /// Adds value to one current stat; an HP change can kill the fighter.
    /// </summary>
    public void ChangeParam(CharacterParams param, float value)
    {
        switch (param)
        {
            case CharacterParams.Hp: HP_Cur += value; break;
            case CharacterParams.Ep: EP_Cur += value; break;
            case CharacterParams.Ap: charge += value; break;
            case CharacterParams.Strength: STR_Cur += value; break;
            case CharacterParams.Dexterity: DEX_Cur += value; break;
            case CharacterParams.Perception: PER_Cur += value; break;
            case CharacterParams.Mind: MND_Cur += value; break;
            case CharacterParams.Will: WIL_Cur += value; break;
            case CharacterParams.Charizma: CHA_Cur += value; break;
            case CharacterParams.Luck: LCK_Cur += value; break;
            case CharacterParams.Damage: DMG_Cur += value; break;
            case CharacterParams.Acc: ACC_Cur += value; break;
            case CharacterParams.Defense: DEF_Cur += value; break;
            case CharacterParams.Eva: EVA_Cur += value; break;
            case CharacterParams.Tech: TECH_Cur += value; break;
            case CharacterParams.Speed: SPD_Cur += value; break;
            case CharacterParams.Morale: MOR_Cur += value; break;
        }
        CheckDeath();
    }

    public void ApplyBuff(Buff buff)
    {
        foreach (BuffChangeParam change in buff.changeParam)
        {
            ChangeParam(change.paramName, change.value);
        }
    }

    /// <summary>
    /// Takes back what one ApplyBuff of this buff added.
    /// </summary>
    public void RemoveBuff(Buff buff)
    {
        foreach (BuffChangeParam change in buff.changeParam)
        {
            ChangeParam(change.paramName, -change.value);
        }
    }

    /// <summary>
    /// Defense absorbs damage point for point, down to no damage at all. The damage type does not
    /// change the amount.
    /// </summary>
    public void TakeDamage(float damage, DMG_TYPE type)
    {
        float dealt = Mathf.Max(0f, damage - DEF_Cur);
        HP_Cur -= dealt;
        ShowHit("-" + Mathf.RoundToInt(dealt) + " HP");
        CheckDeath();
    }

    /// <summary>
    /// Heals up to the base HP.
    /// </summary>
    public void Healing(float amount)
    {
        HP_Cur = Mathf.Min(HP_Cur + amount, BaseParam(CharacterParams.Hp));
        ShowHit("+" + Mathf.RoundToInt(amount) + " HP");
    }

    /// <summary>
    /// The fighter evaded a hit: the miss effect plays where it stands.
    /// </summary>
    public void Dodging()
    {
        ShowHit("MISS");
        if (eMachine.Instance.missEffect != null)
        {
            GameObject miss = ObjectPoolController.Instantiate(eMachine.Instance.missEffect);
            miss.transform.position = transform.position;
        }
    }

    /// <summary>
    /// Every action needs its stat requirements met and its EP and HP costs affordable (HP must
    /// stay above zero).
    /// </summary>
    public bool IsActionAvailable(HeroDataModel.Action action)
    {
        return action.IsActionAvailable(this) && EP_Cur >= action.EN_Cost && HP_Cur > action.HP_Cost;
    }

    /// <summary>
    /// One charging step: 10 plus the speed, so a fighter with speed 0 acts every tenth step and
    /// faster fighters sooner. A lowered speed never stops the gauge.
    /// </summary>
    public void Charge()
    {
        charge += 10f + Mathf.Max(0f, SPD_Cur);
    }

    public bool ReadyForAction()
    {
        return charge >= FullCharge;
    }

    /// <summary>
    /// Pays for a finished action and ends the turn: the gauge drops by a full charge plus the AP
    /// cost, so costly actions delay the next turn; HP and EP costs are paid from the current
    /// values.
    /// </summary>
    public void UsePoints(float apCost, float hpCost, float epCost)
    {
        charge -= FullCharge + apCost;
        EP_Cur -= epCost;
        HP_Cur -= hpCost;
        CheckDeath();
    }

    /// <summary>
    /// Animation-event receiver: records the marker the playing animation reached. At "idle" the
    /// action's animation is over and AnimID goes back to 0 (the idle pose), so the same action
    /// can play again on the next turn.
    /// </summary>
    public void SetProgress(string actionID)
    {
        progressActionID = actionID;
        if (actionID == "idle")
        {
            anim.SetInteger("AnimID", 0);
        }
    }

    /// <summary>
    /// What the last hit did to this fighter, on its HUD.
    /// </summary>
    private void ShowHit(string text)
    {
        HeroController hc = GetComponent<HeroController>();
        if (hc != null && hc.hud != null)
        {
            hc.hud.ShowHit(text);
        }
    }

    /// <summary>
    /// DEFAULT is the fighter itself; WEAPON is the equipped weapon, or its holder when unarmed. A
    /// part not assigned on the prefab gives null.
    /// </summary>
    public GameObject GetBodyPart(BodyPart part)
    {
        switch (part)
        {
            case BodyPart.HEAD: return Head;
            case BodyPart.BODY: return Body;
            case BodyPart.WEAPON: return Weapon != null ? Weapon.gameObject : W_Holder;
            case BodyPart.L_HAND: return Hand_L;
            case BodyPart.R_HAND: return Hand_R;
            case BodyPart.SPECIAL: return Special;
        }
        return gameObject;
    }

    /// <summary>
    /// Where equipment is attached: weapons to the weapon holder or a hand, devices to the device
    /// holder.
    /// </summary>
    public GameObject GetBodyPart(AttachWeapon part)
    {
        switch (part)
        {
            case AttachWeapon.WEAPON: return W_Holder;
            case AttachWeapon.L_HAND: return Hand_L;
            case AttachWeapon.R_HAND: return Hand_R;
        }
        return D_Holder;
    }

    /// <summary>
    /// Called once the death is handled, so later hits on the body do not report it again.
    /// </summary>
    public void ClearEvents()
    {
        onHeroDeath = null;
    }

    private void CheckDeath()
    {
        if (HP_Cur <= 0)
        {
            HP_Cur = 0;
            if (onHeroDeath != null)
            {
                onHeroDeath();
            }
        }
    }
}

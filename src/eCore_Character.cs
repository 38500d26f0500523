/*
 * Describes a character as a ScriptableObject: base stats, equipment, elemental skill lists and
 * links to personal, NPC and actor data. A working character is filled from a template by eClone,
 * which records the template in ReferalCharacter so UpdateSkills can take the current element's
 * skills from it. Stat properties add a level bonus from pData.rank, or baseLevel without pData,
 * while the mod methods add pData's per-stat offsets instead. Experience sits in a HeroExpirience
 * created on first use and keyed by name, and levels come from the static levelsXp thresholds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Character : ScriptableObject {
    public Sprite icon;
    public Sprite heroicIcon;
    public string name;
    public string charTag;
    public string char_ref;
    public Gender cGender;
    public int FaceID;
    public CharacterInfoData charInfoData;
    public int chClass;
    public CharClass charClass;
    public CharType type;
    public int index;
    public int starz = 1;
    public bool isDown;
    public GameObject prefab;
    public Skill skill;
    public bool isMage;
    public Weapon weapon;
    public Device device;
    public Magic magic;
    public Weapon weaponGame;
    public Device deviceGame;
    public Magic magicGame;
    public int baseLevel = 1;
    public string bio;
    public bool legendary;
    public string legendary_id;
    public bool isPurchased;
    public string subclass;
    /// <summary>
    /// Template this character was cloned from; eClone sets it and UpdateSkills reads the elemental
    /// skill lists through it.
    /// </summary>
    public Character ReferalCharacter;

    /// <summary>
    /// UpdateSkills reads these from ReferalCharacter, not from the clone, and eClone doesn't copy
    /// them.
    /// </summary>
    public List<HeroDataModel.Action> FireSkills;
    public List<HeroDataModel.Action> IceSkills;
    public List<HeroDataModel.Action> ElectroSkills;
    public List<HeroDataModel.Action> EtherSkills;

    //Params in Inspector Menu (character tuning)
    public float strength;
    public float dexterity;
    public float perception;
    public float mind;
    public float will;
    public float charizma;
    public float luck;

    public float damage;
    public float acc;

    public float defense;
    public float eva;
    public float tech;
    public float speed;

    public float HP_Base;
    public float EP_Base;
    public float AP_Base;
    public float Morale_Base;

    public MovementType moveSyle;
    public float walkSpeed;
    public float jumpHeight;
    public int crLearned; //how many unlocked perks the player have learned

    /// <summary>
    /// When null, modSTR through modLCK return 0, modSPD returns bare speed, and level bonuses use
    /// baseLevel instead of rank.
    /// </summary>
    public PersonalData pData;
    public LootData looter;
    public NPC_Data npc;
    public Actor actor;

    public theElement cElement;
    public theStat cStat;
    
    /// <summary>
    /// Filled from the raw stat fields only while null or empty, so field changes after the first
    /// GetParam call don't reach it.
    /// </summary>
    private Dictionary<CharacterParams, float> paramsMap = new Dictionary<CharacterParams, float>();
    public List<CharacterParam> levelUpParams;
    /// <summary>
    /// Thresholds for GetLevel. Example: xp 150 gives level 2, because the first threshold above
    /// 150 is 200 at index 1; xp of 2000 or more gives the top level, 8.
    /// </summary>
    public static List<int> levelsXp = new List<int>() { 100, 200, 300, 400, 500, 1000, 2000 };
    /// <summary>
    /// Created on the first HeroXp access, using the name the character has at that moment.
    /// </summary>
    private HeroExpirience heroXp;
    /// <summary>
    /// Set by AddExp when a level threshold is crossed; IsLevelUp reports it once and clears it.
    /// </summary>
    private bool levelUp;

    public Weapon Weapon
    {
        get
        {
            return weapon;
        }
    }
    public Device Device
    {
        get
        {
            return device;
        }
    }
    public Magic Magic
    {
        get
        {
            return magic;
        }
    }

    public void eClone()
    {
        eClone(eMachine.Instance.ClearCharacter);
    }

    /// <summary>
    /// Rebuilds skill.actions from the template's list for cElement, adding skills in order while
    /// pData.Relation reaches the RinTeamManager.Instance.SkillOpenAtRelation entry at the same
    /// index. Example: thresholds 0, 10 and 30 with Relation 15 unlock the first two. Returns
    /// early, leaving actions untouched, when skill or skill.actions is null.
    /// </summary>
    public void UpdateSkills()
    {
        if (skill == null)
        {
            return;
        }
        if (skill.actions == null)
        {
            return;
        }
        skill.actions.Clear();
        List<HeroDataModel.Action> skillsL = new List<HeroDataModel.Action>();
        // An element outside these four leaves skillsL empty, so actions end up cleared with
        // nothing added.
        switch (cElement)
        {
            case theElement.FIRE:
                skillsL = ReferalCharacter.FireSkills;
                break;
            case theElement.ICE:
                skillsL = ReferalCharacter.IceSkills;
                break;
            case theElement.ELECTRO:
                skillsL = ReferalCharacter.ElectroSkills;
                break;
            case theElement.ETHER:
                skillsL = ReferalCharacter.EtherSkills;
                break;
        }
        int counter = 0;
        foreach (HeroDataModel.Action heroA in skillsL)
        {
            if (pData.Relation >= RinTeamManager.Instance.SkillOpenAtRelation[counter])
            {
                skill.actions.Add(heroA);
                counter++;

            }
            else
            {
                // Stops at the first locked skill, so later skills stay locked even with a lower
                // threshold.
                return;
            }
        }
    }

    /// <summary>
    /// Overwrites appearance, stats, equipment, skill, element and identity fields from Original;
    /// charTag, pData, looter, charInfoData and levelUpParams keep their values. An existing npc is
    /// reset with NullNPC rather than copied. A null Original changes nothing.
    /// </summary>
    public void eClone(Character Original)
    {
        if (Original == null) { return; }
        ReferalCharacter = Original; //this has to be there
        icon = Original.icon;
        heroicIcon = Original.heroicIcon;
        name = Original.name;
        // The template's charTag becomes this copy's char_ref, which SaveChar stores so LoadChar
        // can find the template again.
        char_ref = Original.charTag;
        cGender = Original.cGender;
        prefab = Original.prefab;
        FaceID = Original.FaceID;
        starz = Original.starz;
        skill = Original.skill;
        isMage = Original.isMage;
        weapon = Original.weapon;
        device = Original.device;
        magic = Original.magic;
        strength = Original.strength;
        dexterity = Original.dexterity;
        perception = Original.perception;
        mind = Original.mind;
        will = Original.will;
        charizma = Original.charizma;
        luck = Original.luck;
        damage = Original.damage;
        acc = Original.acc;
        defense = Original.defense;
        eva = Original.eva;
        tech = Original.tech;
        speed = Original.speed;
        HP_Base = Original.HP_Base;
        EP_Base = Original.EP_Base;
        AP_Base = Original.AP_Base;
        Morale_Base = Original.Morale_Base;
        moveSyle = Original.moveSyle;
        walkSpeed = Original.walkSpeed;
        jumpHeight = Original.jumpHeight;
        baseLevel = Original.baseLevel;
        crLearned = Original.crLearned;
        bio = Original.bio;
        cElement = Original.cElement;
        cStat = Original.cStat;
        if (npc != null)
        {
            npc.NullNPC();
        }

        actor = Original.actor;
        subclass = Original.subclass;
        legendary = Original.legendary;
        legendary_id = Original.legendary_id;
        // A fresh copy always starts unpurchased; LoadChar writes the saved flag back afterwards.
        isPurchased = false;
    }


    /// <summary>
    /// Empties only name; every other field keeps its value.
    /// </summary>
    public void ClearCharacter()
    {
        name = string.Empty;
    }

    /// <summary>
    /// Adds pData's offset to the base value, with no level bonus; without pData the result is 0,
    /// not the base. modDEX through modLCK follow the same pattern.
    /// </summary>
    public float modSTR()
    {
        if (pData != null)
        {
            return strength + pData.strength;
        }
        else
        {
            return 0;
        }
    }
    public float modDEX()
    {
        if (pData != null)
        {
            return dexterity + pData.dexterity;
        }
        else
        {
            return 0;
        }
    }
    public float modPER()
    {
        if (pData != null)
        {
            return perception + pData.perception;
        }
        else
        {
            return 0;
        }
    }
    public float modMND()
    {
        if (pData != null)
        {
            return mind + pData.mind;
        }
        else
        {
            return 0;
        }
    }
    public float modWIL()
    {
        if (pData != null)
        {
            return will + pData.will;
        }
        else
        {
            return 0;
        }
    }
    public float modCHA()
    {
        if (pData != null)
        {
            return charizma + pData.charizma;
        }
        else
        {
            return 0;
        }
    }
    public float modLCK()
    {
        if (pData != null)
        {
            return luck + pData.luck;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Base damage plus GetLevelBonus, without pData's damage offset. Example: rank 3 adds (3 - 1)
    /// * 2 = 4.
    /// </summary>
    public float Damage
    {
        get
        {
            return damage + GetLevelBonus(CharacterParams.Damage);
        }
    }

    /// <summary>
    /// Acc, Defense, Eva and Speed add one point per rank above 1; Tech is doubled like Damage.
    /// </summary>
    public float Acc
    {
        get
        {
            return acc + GetLevelBonus(CharacterParams.Acc);
        }
    }

    public float Defense
    {
        get
        {
            return defense + GetLevelBonus(CharacterParams.Defense);
        }
    }

    public float Eva
    {
        get
        {
            return eva + GetLevelBonus(CharacterParams.Eva);
        }
    }
    public float Tech
    {
        get
        {
            return tech + GetLevelBonus(CharacterParams.Tech);
        }
    }

    public float Speed
    {
        get
        {
            return speed + GetLevelBonus(CharacterParams.Speed);
        }
    }

    /// <summary>
    /// Unlike Damage, includes pData's HP offset. Example: HP_Base 50, pData.HP_Base 10 and rank 3
    /// give 50 + 10 + 2 = 62.
    /// </summary>
    public float HPBase
    {
        get
        {
            if (pData != null)
                return HP_Base + pData.HP_Base + GetLevelBonus(CharacterParams.Hp);
            return HP_Base + GetLevelBonus(CharacterParams.Hp);
        }
    }

    public float EPBase
    {
        get
        {
            if (pData != null)
                return EP_Base + pData.EP_Base + GetLevelBonus(CharacterParams.Ep);
            return EP_Base + GetLevelBonus(CharacterParams.Ep);
        }
    }

    /// <summary>
    /// Unlike the other mod methods it returns bare speed rather than 0 without pData; unlike Speed
    /// it adds no level bonus.
    /// </summary>
    public float modSPD()
    {
        if (pData != null)
        {
            return speed + pData.speed;
        }
        else
        {
            return speed;
        }
    }
    /// <summary>
    /// Takes no pData offset, only the level bonus, so rank 2 adds 1.
    /// </summary>
    public float MoraleBase
    {
        get
        {
            return Morale_Base + GetLevelBonus(CharacterParams.Morale);
        }
    }

    /// <summary>
    /// Shows unspent upgrades over total. Example: pData.rank 4 and pData.crLearned 1 give "3/4".
    /// Reads pData's crLearned, not this class's field, and needs pData set.
    /// </summary>
    public string UpgrAvailCheck()
    {
        int currUpg = pData.rank - pData.crLearned;
        int maxUpg = pData.rank;

        return currUpg + "/" + maxUpg;
    }

    /// <summary>
    /// True while pData.crLearned is below pData.rank, that is while UpgrAvailCheck's first number
    /// is positive.
    /// </summary>
    public bool CanUpgrade()
    {
        if (pData.crLearned < pData.rank)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Constructing HeroExpirience loads by name, so renaming the character after the first access
    /// doesn't switch records.
    /// </summary>
    public HeroExpirience HeroXp
    {
        get
        {
            if (heroXp == null)
            {
                heroXp = new HeroExpirience(name);
            }
            return heroXp;
        }
    }

    /// <summary>
    /// Maps raw field values for the 17 listed params, without level bonuses or pData offsets.
    /// </summary>
    public void MapCharacterParams()
    {
        if (paramsMap == null || paramsMap.Count == 0)
        {
            paramsMap = new Dictionary<CharacterParams, float>
            {
                {CharacterParams.Strength, strength},
                {CharacterParams.Dexterity, dexterity},
                {CharacterParams.Perception, perception},
                {CharacterParams.Mind, mind},
                {CharacterParams.Will, will},
                {CharacterParams.Charizma, charizma},
                {CharacterParams.Luck, luck},

                {CharacterParams.Damage, damage},
                {CharacterParams.Acc, acc},
                {CharacterParams.Defense, defense},
                {CharacterParams.Eva, eva},
                {CharacterParams.Tech, tech},
                {CharacterParams.Speed, speed},

                {CharacterParams.Hp, HP_Base},
                {CharacterParams.Ep, EP_Base},
                {CharacterParams.Ap, AP_Base},
                {CharacterParams.Morale, Morale_Base}
            };
        }
    }

    /// <summary>
    /// A param without an entry in the map throws KeyNotFoundException.
    /// </summary>
    public float GetParam(CharacterParams param)
    {
        MapCharacterParams();
        return paramsMap[param];
    }

    /// <summary>
    /// Compares levels before and after adding xp to set levelUp, then saves. Example: 180 + 30 =
    /// 210 moves level 2 to 3. A gain inside one level clears a flag not yet read.
    /// </summary>
    public void AddExp(int value)
    {
        int lvlOld = GetLevel();
        HeroXp.xp += value;
        int lvlNew = GetLevel();
        levelUp = lvlNew > lvlOld;
        HeroXp.Save();
    }

    /// <summary>
    /// Returns true once per recorded level-up and clears the flag on the way out.
    /// </summary>
    public bool IsLevelUp()
    {
        if (levelUp)
        {
            levelUp = false;
            return true;
        }
        return levelUp;
    }

    public int GetCurrentXp()
    {
        return HeroXp.xp;
    }

    /// <summary>
    /// Subtracts xp from the threshold at index level - 1, the first one above xp. Example: xp 150
    /// is level 2, so 200 - 150 = 50. At level 8, xp 2000 or more, it returns 0.
    /// </summary>
    public int GetXpToNextLevel()
    {
        int currLvl = GetLevel();
        if (currLvl <= levelsXp.Count)
        {
            return levelsXp[currLvl - 1] - HeroXp.xp;
        }
        return 0;
    }

    /// <summary>
    /// Adds one to the index of the first threshold above xp; xp below 100 finds index 0, giving
    /// level 1.
    /// </summary>
    public int GetLevel()
    {
        int next = levelsXp.FindIndex(x => x > HeroXp.xp);
        return (next == -1 ? levelsXp.Count : next) + 1;
    }

    /// <summary>
    /// Returns the first entry whose paramName matches, or null when the list is null, empty or has
    /// no match.
    /// </summary>
    public CharacterParam GetLevelUpParam(CharacterParams name)
    {
        if (levelUpParams == null || levelUpParams.Count == 0)
        {
            return null;
        }

        return levelUpParams.Find(x => x.paramName == name);
    }

    /// <summary>
    /// One point per rank above 1, from pData.rank or else baseLevel, doubled for Damage and Tech;
    /// levelUpParams isn't consulted. Example: rank 4 gives 3 for Defense and 6 for Damage. A rank
    /// of 0 makes the bonus negative.
    /// </summary>
    public float GetLevelBonus(CharacterParams name)
    {
        float lvlBonus = 0;
        float param = 1;
        if (pData != null)
        {
            lvlBonus = param * (pData.rank - 1);   
        }
        else
        {
            lvlBonus = param * (baseLevel - 1);
        }
        if (name == CharacterParams.Damage)
        {
            lvlBonus *= 2;
        }
        else if (name == CharacterParams.Tech)
        {
            lvlBonus *= 2;
        }
        return lvlBonus;
    }
}

/// <summary>
/// A stat name paired with a value; GetLevelUpParam looks entries up by paramName.
/// </summary>
public class CharacterParam
{
    public CharacterParams paramName;
    public float paramValue;
}

/// <summary>
/// Xp record tied to a hero name; Load and Save pass that name to the base JsonSerialization
/// overloads.
/// </summary>
public class HeroExpirience : JsonSerialization
{
    public string name;
    public int xp;

    /// <summary>
    /// name must be set before Load, since the overridden Load reads it.
    /// </summary>
    public HeroExpirience(string name)
    {
        this.name = name;
        Load();
    }

    public override void Load()
    {
        Load(name);
    }

    public override void Save()
    {
        Save(name);
    }
}

/// <summary>
/// Six private int counters, each read and written through a property with no checks.
/// </summary>
public class CardsClass
{
    int DP;

    private int r_card;
    private int g_card;
    private int b_card;
    private int y_card;
    private int s_card;
    private int v_card;

    public int RCard
    {
        get { return r_card; }
        set { r_card = value; }
    }

    public int BCard
    {
        get { return b_card; }
        set { b_card = value; }
    }

    public int GCard
    {
        get { return g_card; }
        set { g_card = value; }
    }

    public int SCard
    {
        get { return s_card; }
        set { s_card = value; }
    }

    public int YCard
    {
        get { return y_card; }
        set { y_card = value; }
    }

    public int VCard
    {
        get { return v_card; }
        set { v_card = value; }
    }
}

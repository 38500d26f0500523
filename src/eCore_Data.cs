/*
 * Defines the Gender and Quest_Category enums and savedCharacter, a serializable flat record of a
 * Character. SaveChar copies base stats, pData offsets (under c_ names), progression, NPC state
 * and equipment tags into the record. LoadChar rebuilds a Character by cloning the template found
 * by the saved referal_tag, then overwriting it with the saved values. Equipment travels as item
 * tags, resolved back through eMachine lookups on load.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Gender { M, F }
public enum Quest_Category { MainQuest, Tutorial, Living, Hunt }

[System.Serializable]
internal class savedCharacter
{
    /// <summary>
    /// Tag of the template character; LoadChar does nothing when it is null, "_" or empty.
    /// </summary>
    public string referal_tag;
    public string name;
    public int starz;

    public int faceID;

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
    public float Morale_Base;

    public MovementType moveSyle;
    public float walkSpeed;
    public float jumpHeight;


    /// <summary>
    /// The c_ fields hold the pData offsets, kept apart from the base stats above.
    /// </summary>
    public float c_strength;
    public float c_dexterity;
    public float c_perception;
    public float c_mind;
    public float c_will;
    public float c_charizma;
    public float c_luck;

    public float c_damage;
    public float c_acc;

    public float c_defense;
    public float c_eva;
    public float c_tech;
    public float c_speed;

    public float c_HP_Base;
    public float c_EP_Base;


    public int xp_kills;
    public int crLearned; //how many hero perks the player has learned
    public int xpLastBattle;
    public int prevXP;
    public int prevRank;

    /// <summary>
    /// Item tag of the equipped weapon, or empty when none; magic and device below follow the same
    /// rule.
    /// </summary>
    public string equip_weapon_index;
    public string equip_magic_index;
    public string equip_device_index;

    /// <summary>
    /// Defaults for a record never filled by SaveChar; rank 1 gives no level bonus.
    /// </summary>
    public string roleModel = "Pirate";
    public int rank = 1;

    public theStat cStat;
    public theElement cElement;


    //NPC
    public int NPC_state;
    public string FlowchartName;
    public string blockName;
    public int Relation;
    public RelationStates relationState;
    public bool link2Char;

    public bool isPurchased;

    /// <summary>
    /// Works only on its arguments, not on the instance it is called on. Cloning runs first because
    /// eClone overwrites stats and equipment and resets isPurchased; the saved values then go over
    /// it. Expects targ.pData and targ.npc to be non-null.
    /// </summary>
    public void LoadChar(Character targ, savedCharacter sorc)
    {
        if (sorc.referal_tag == null || sorc.referal_tag == "_" || sorc.referal_tag == string.Empty) return;
        // If the lookup gives null, eClone returns at once, so targ is not reset from a template
        // before the saved values go in.
        targ.eClone(eMachine.Instance.FindCharByTag(sorc.referal_tag));

        targ.isPurchased = sorc.isPurchased;
        targ.starz = sorc.starz;
        targ.FaceID = sorc.faceID;
        targ.char_ref = sorc.referal_tag;
        targ.acc = sorc.acc;
        targ.charizma = sorc.charizma;

        targ.pData.crLearned = sorc.crLearned;

        targ.pData.acc = sorc.c_acc;
        targ.pData.charizma = sorc.c_charizma;
        targ.pData.damage = sorc.c_damage;
        targ.pData.defense = sorc.c_defense;
        targ.pData.dexterity = sorc.c_dexterity;
        targ.pData.EP_Base = sorc.c_EP_Base;
        targ.pData.eva = sorc.c_eva;
        targ.pData.HP_Base = sorc.c_HP_Base;
        targ.pData.luck = sorc.c_luck;
        targ.pData.mind = sorc.c_mind;
        targ.pData.perception = sorc.c_perception;
        targ.pData.speed = sorc.c_speed;
        targ.pData.strength = sorc.c_strength;
        targ.pData.tech = sorc.c_tech;
        targ.pData.will = sorc.c_will;

        // savedCharacter has no AP_Base field, so targ keeps the AP_Base eClone copied from the
        // template.
        targ.damage = sorc.damage;
        targ.defense = sorc.defense;
        targ.dexterity = sorc.dexterity;
        targ.EP_Base = sorc.EP_Base;
        targ.eva = sorc.eva;
        targ.HP_Base = sorc.HP_Base;
        targ.jumpHeight = sorc.jumpHeight;
        targ.luck = sorc.luck;
        targ.mind = sorc.mind;

        targ.Morale_Base = sorc.Morale_Base;
        targ.moveSyle = sorc.moveSyle;
        targ.name = sorc.name;
        targ.perception = sorc.perception;
        targ.pData.prevRank = sorc.prevRank;
        targ.pData.prevXP = sorc.prevXP;
        targ.pData.rank = sorc.rank;
        targ.pData.roleModel = sorc.roleModel;
        targ.speed = sorc.speed;
        targ.strength = sorc.strength;
        targ.tech = sorc.tech;
        targ.walkSpeed = sorc.walkSpeed;
        targ.will = sorc.will;
        targ.pData.xpLastBattle = sorc.xpLastBattle;
        targ.pData.xp_kills = sorc.xp_kills;

        // InstalNPC runs before the saved NPC fields are applied, so the values below override
        // whatever it sets.
        targ.npc.InstalNPC(targ, targ.char_ref);
        targ.npc.NPC_state = sorc.NPC_state;
        targ.npc.FlowchartName = sorc.FlowchartName;
        targ.npc.blockName = sorc.blockName;
        targ.npc.Relation = sorc.Relation;
        targ.npc.relationState = sorc.relationState;
        targ.npc.link2Char = sorc.link2Char;

        targ.cStat = sorc.cStat;
        targ.cElement = sorc.cElement;

        // Only an empty tag skips the lookup and keeps the device eClone took from the template.
        if (sorc.equip_device_index != string.Empty)
        {
            targ.device = eMachine.Instance.GetDeviceByIndex(sorc.equip_device_index);
        }
        if (sorc.equip_magic_index != string.Empty)
        {
            targ.magic = eMachine.Instance.GetMagicByIndex(sorc.equip_magic_index);
        }
        // Unlike device and magic, the weapon lookup runs even for an empty tag, and a null result
        // falls back to eMachine.Instance.defaultWeapon.
        Weapon weap = eMachine.Instance.GetWeaponByIndex(sorc.equip_weapon_index);
        if (weap != null)
        {
            targ.weapon = weap;
        }
        else
        {
            targ.weapon = eMachine.Instance.defaultWeapon;
        }
    }

    /// <summary>
    /// Mirrors LoadChar field by field, copying sorc into targ; expects sorc.pData and sorc.npc to
    /// be non-null. referal_tag comes from char_ref, which eClone filled with the template's
    /// charTag, so LoadChar can find the template again.
    /// </summary>
    public void SaveChar(Character sorc, savedCharacter targ)
    {
        targ.isPurchased = sorc.isPurchased;

        targ.referal_tag = sorc.char_ref;
        targ.starz = sorc.starz;
        targ.faceID = sorc.FaceID;
        targ.crLearned = sorc.pData.crLearned;

        targ.acc = sorc.acc;
        targ.charizma = sorc.charizma;
        targ.c_acc = sorc.pData.acc;
        targ.c_charizma = sorc.pData.charizma;
        targ.c_damage = sorc.pData.damage;
        targ.c_defense = sorc.pData.defense;
        targ.c_dexterity = sorc.pData.dexterity;
        targ.c_EP_Base = sorc.pData.EP_Base;
        targ.c_eva = sorc.pData.eva;
        targ.c_HP_Base = sorc.pData.HP_Base;
        targ.c_luck = sorc.pData.luck;
        targ.c_mind = sorc.pData.mind;
        targ.c_perception = sorc.pData.perception;
        targ.c_speed = sorc.pData.speed;
        targ.c_strength = sorc.pData.strength;
        targ.c_tech = sorc.pData.tech;
        targ.c_will = sorc.pData.will;

        targ.damage = sorc.damage;
        targ.defense = sorc.defense;
        targ.dexterity = sorc.dexterity;
        targ.EP_Base = sorc.EP_Base;
        targ.eva = sorc.eva;
        targ.HP_Base = sorc.HP_Base;
        targ.jumpHeight = sorc.jumpHeight;
        targ.luck = sorc.luck;
        targ.mind = sorc.mind;

        targ.Morale_Base = sorc.Morale_Base;
        targ.moveSyle = sorc.moveSyle;
        targ.name = sorc.name;
        targ.perception = sorc.perception;
        targ.prevRank = sorc.pData.prevRank;
        targ.prevXP = sorc.pData.prevXP;
        targ.rank = sorc.pData.rank;
        targ.roleModel = sorc.pData.roleModel;
        targ.speed = sorc.speed;
        targ.strength = sorc.strength;
        targ.tech = sorc.tech;
        targ.walkSpeed = sorc.walkSpeed;
        targ.will = sorc.will;
        targ.xpLastBattle = sorc.pData.xpLastBattle;
        targ.xp_kills = sorc.pData.xp_kills;

        targ.cStat = sorc.cStat;
        targ.cElement = sorc.cElement;

        targ.NPC_state = sorc.npc.NPC_state;
        targ.FlowchartName = sorc.npc.FlowchartName;
        targ.blockName = sorc.npc.blockName;
        targ.Relation = sorc.npc.Relation;
        targ.relationState = sorc.npc.relationState;
        targ.link2Char = sorc.npc.link2Char;

        // A missing item saves as an empty string; on load that keeps the template's device or
        // magic, while the weapon falls back to the default if its lookup finds nothing.
        if (sorc.device != null)
        {
            targ.equip_device_index = sorc.device.tag;
        }
        else
        {
            targ.equip_device_index = string.Empty;
        }
        if (sorc.magic != null)
        {
            targ.equip_magic_index = sorc.magic.tag;
        }
        else
        {
            targ.equip_magic_index = string.Empty;
        }
        if (sorc.weapon != null)
        {
            targ.equip_weapon_index = sorc.weapon.tag;
        }
        else
        {
            targ.equip_weapon_index = string.Empty;
        }
    }
}

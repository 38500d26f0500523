using UnityEngine;

/// <summary>
/// A crew member's own progress, kept apart from the catalogue tuning in Character: stat points
/// bought with S-stones, experience, rank and relation. Every player slot has its own copy
/// (Character.pData); savedCharacter stores the stat fields as c_* and the rest by name.
/// </summary>
public class PersonalData : ScriptableObject
{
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

    public int xp_kills;
    public int crLearned; //how many S-stones (upgrades) the character has installed
    public int xpLastBattle;
    public int prevXP;
    public int prevRank;

    public string roleModel = "Pirate";
    public int rank = 1;

    public int Relation;

    /// <summary>
    /// Back to a fresh recruit: no stones, no experience, rank 1, relation 0.
    /// </summary>
    public void Clear()
    {
        ClearStones();
        xp_kills = 0;
        xpLastBattle = 0;
        prevXP = 0;
        prevRank = 0;
        roleModel = "Pirate";
        rank = 1;
        Relation = 0;
    }

    /// <summary>
    /// Takes out every installed S-stone: the stat points they gave (StatUpperMain.UpgradeCharacter)
    /// and the installed count. Callers refund crLearned before calling this.
    /// </summary>
    public void ClearStones()
    {
        strength = 0;
        dexterity = 0;
        perception = 0;
        mind = 0;
        will = 0;
        charizma = 0;
        luck = 0;
        damage = 0;
        acc = 0;
        defense = 0;
        eva = 0;
        tech = 0;
        speed = 0;
        HP_Base = 0;
        EP_Base = 0;
        crLearned = 0;
    }

    /// <summary>
    /// Example: after a won battle every living ally gets +1.
    /// </summary>
    public static void ChangeRelation(Character character, int delta)
    {
        character.pData.Relation += delta;
    }
}

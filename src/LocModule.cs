/*
 * Builds localized descriptive text from the LocData table of the active module held in the static
 * Lm, which LocChanger sets. Every helper that reads Lm.db needs Lm assigned before it is called.
 * MakeItemDescription and GetActionDescription assemble whole sentences from smaller lookups that
 * map stats, item types, star ratings, damage types and parameters to localized words. LocData is
 * a serializable record of inspector-filled strings, one per language.
 */
using System.Collections.Generic;
using UnityEngine;

// L10M - Localization MODULE

public class LocModule : MonoBehaviour
{

    /// <summary>
    /// Active module read by the static helpers that use localized words.
    /// </summary>
    public static LocModule Lm;
    public LocData db;

    /// <summary>
    /// Joins rarity, stat-based type, an optional parameter bonus and, for weapons only, a damage
    /// percent. Example: a 3-star STR weapon with PlusFactor 2 on Strength and Damage 1.5 gives the
    /// rarity, then lStr+lBased+" "+lWeapon, then ".", then " "+lStr+" +2", then " "+lDamage+": 150
    /// %".
    /// </summary>
    public static string MakeItemDescription(ItemBase itemX)
    {

        if (itemX == null) { return string.Empty; }

        string destRes = string.Empty;

        string itemRarity;
        // When lA is empty the rarity word stands alone; otherwise lA and a space are placed in
        // front of it.
        if (Lm.db.lA != string.Empty)
        {
            itemRarity = Lm.db.lA + " " + GetStarsDesc(itemX.starz);
        }
        else
        {
            itemRarity = GetStarsDesc(itemX.starz);
        }

        string itemType = GetStatToString(itemX.the_stat) + Lm.db.lBased + " " + GetItemTypeToString(itemX.itemType);
        // The bonus appears only for a positive PlusFactor; a zero or negative value adds nothing.
        string statBonus = (itemX.PlusFactor > 0) ? " " + GetParamName(itemX.main_param) + " +" + itemX.PlusFactor : string.Empty;
        string damage = string.Empty;

        if (itemX.itemType == ItemType.Weapon)
        {
            // Damage is multiplied by 100 for display, so 1.25 shows as 125 %.
            damage = " " + Lm.db.lDamage + ": " + itemX.Damage * 100f + " %";
        }

        destRes = itemRarity + " " + itemType + "." + statBonus + damage;

        return destRes;

    }

    /// <summary>
    /// Maps the action's damage type to the localized stat word followed by lBased; any other
    /// damage type returns an empty string.
    /// </summary>
    public static string GetAttr(HeroDataModel.Action xAct)
    {
        string attr = string.Empty;

        switch (xAct.dmgType)
        {
            case DMG_TYPE.DEX_BASED:

                attr = Lm.db.lDex + Lm.db.lBased;

                break;
                
                case DMG_TYPE.MAG_BASED:
                attr = Lm.db.lMag + Lm.db.lBased;
            break;

                case DMG_TYPE.MND_BASED:
                attr = Lm.db.lMnd + Lm.db.lBased;
            break;

            case DMG_TYPE.PER_BASED:
                attr = Lm.db.lPer + Lm.db.lBased;
            break;

            case DMG_TYPE.STR_BASED:
                attr = Lm.db.lStr + Lm.db.lBased;
            break;

            case DMG_TYPE.TECH_BASED:
                attr = Lm.db.lTech + Lm.db.lBased;
            break;

            default:
break;
        }

        return attr;
    }

    /// <summary>
    /// Builds the action tooltip from the stat basis, the damage or healing amount, the target, the
    /// never-miss note, the stat changes and the action's own description. When ignore_gen_des is
    /// set, only the description is returned.
    /// </summary>
    public static string GetActionDescription(HeroDataModel.Action xAct)
    {

        string destRes = string.Empty;

        string attrBased = string.Empty;
        string targest = string.Empty;
        string chancesToMiss = string.Empty;
        string damageType = string.Empty;

        // The default label is damage; actions with the HEAL element swap it for the healing word
        // below.
        string damageText = " " + Lm.db.lDamage;
        string statChanges = string.Empty;


        attrBased = GetAttr(xAct);

        if (xAct.neverMiss) {
            chancesToMiss = Lm.db.mCantMiss;
        }

        // Target values not listed here leave targest empty, so nothing appears between the amount
        // and the period.
        switch (xAct.TargetsAvailable)
        {
            case TargetSelection.ALL:
targest = Lm.db.tAll;
                break;

            case TargetSelection.ALL_FOES:
 targest = Lm.db.tAllFoes;
                break;

            case TargetSelection.ALL_FRIENDS:
 targest = Lm.db.tAllAllies;
                break;

            case TargetSelection.FOE:
 targest = Lm.db.tFoe;
                break;

            case TargetSelection.FRIEND:
 targest = Lm.db.tAlly;
                break;

            case TargetSelection.SELF:
 targest = Lm.db.tSelf;
 break;
        }

        if (xAct.ActionElement == ELEMENT.HEAL)
        {
            damageText = " "+ Lm.db.mHealing;
        }

        statChanges = xAct.GetStatChange();

        if (!xAct.ignore_gen_des)
        {
         // Example: a STR_BASED action with Damage 20 against one foe gives lStr+lBased+"
         // "+lDamage+" (20) "+lTo+" ", then tFoe+". " and the remaining parts.
         if (xAct.Damage != 0)
        {
            destRes = attrBased + damageText +" ("+ xAct.Damage + ") "+Lm.db.lTo+" "; 
        }
        else
        {
            // Zero-damage actions get the generic impact word in place of the stat basis and
            // amount.
            destRes = Lm.db.mImpact+" ";
        }        

        destRes = destRes + targest + ". " + chancesToMiss + statChanges + " " + xAct.description;
        }
        else
        {
            destRes = xAct.description; // special actions
        }

        return destRes;

    }

    /// <summary>
    /// Only the four base stats are mapped; any other value returns "???", a fixed marker that does
    /// not come from the language table.
    /// </summary>
    public static string GetStatToString(theStat xStat)
    {
        switch (xStat)
        {

            case theStat.STR:
               
                return Lm.db.lStr;

            case theStat.DEX:
               
                return Lm.db.lDex;

            case theStat.MND:
               
                return Lm.db.lMnd;

            case theStat.PER:
               
                return Lm.db.lPer;


        }

        return "???";

    }

    /// <summary>
    /// Item types not listed fall back to the generic item word.
    /// </summary>
    public static string GetItemTypeToString(ItemType typeX)
    {

        switch (typeX)
        {

            case ItemType.Weapon:
               
                return Lm.db.lWeapon;

            case ItemType.Device:
                
                return Lm.db.lDevice;
 

            case ItemType.Magic:
                
                return Lm.db.lMagic;
 
        }

        return Lm.db.lItem;

    }

    /// <summary>
    /// Star counts 1 to 5 map to iPrice1 through iPrice5. A count of 0, a negative count or a count
    /// above 5 returns an empty string, which leaves the rarity part of an item description blank
    /// apart from lA.
    /// </summary>
    public static string GetStarsDesc(int Starz)
    {

        switch (Starz)
        {

            case 1: return Lm.db.iPrice1;
            case 2: return Lm.db.iPrice2;
            case 3: return Lm.db.iPrice3;
            case 4: return Lm.db.iPrice4;
 
            case 5: return Lm.db.iPrice5;
        }

        return string.Empty;
}

    /// <summary>
    /// Returns fixed English stat abbreviations that are not localized; unlisted elements return
    /// "???".
    /// </summary>
    public static string GetElementToStatString(theElement xElement)
    {
        switch (xElement)
        {

            case theElement.FIRE: return "STR";

            case theElement.ICE: return "MND";

            case theElement.ELECTRO: return "DEX";

            case theElement.ETHER: return "PER";

        } 

        return "???";

    }

    /// <summary>
    /// Tech maps to lMagTech rather than lTech, and any CharacterParams value not listed returns an
    /// empty string.
    /// </summary>
    public static string GetParamName(CharacterParams param)
    {

        switch (param)
        {

            case CharacterParams.Strength: return Lm.db.lStr;

            case CharacterParams.Dexterity: return Lm.db.lDex;

            case CharacterParams.Perception: return Lm.db.lPer;

            case CharacterParams.Mind: return Lm.db.lMnd;


            case CharacterParams.Luck: return Lm.db.lLck;

            case CharacterParams.Charizma: return Lm.db.lCha;


            case CharacterParams.Eva: return Lm.db.lEva;

            case CharacterParams.Acc: return Lm.db.lAcc;

            case CharacterParams.Damage: return Lm.db.lDmg;

            case CharacterParams.Tech: return Lm.db.lMagTech;

            case CharacterParams.Will: return Lm.db.lWil;


            case CharacterParams.Hp: return Lm.db.lHp;

            case CharacterParams.Ep: return Lm.db.lEp;

            case CharacterParams.Speed: return Lm.db.lSpd;

            case CharacterParams.Ap: return Lm.db.lAp;

            case CharacterParams.Defense: return Lm.db.lDef;



        }

        return string.Empty;
    }



}
/// <summary>
/// Serializable per-language string table filled in the inspector; languageName is the key that
/// ChangeLocModule matches against the requested language.
/// </summary>
[System.Serializable]
public class LocData
{
    public string languageName;

    public string you;
    [Header("Base Starts")]
    public string lStr;
    public string lDex;
    public string lPer;
    public string lMnd;
    public string lTech;
    public string lMag;

    public string lDevice;
    public string lWeapon;
    public string lMagic;
    public string lSkill;
    public string lItem;

    public string lDamage;

    [Header("Base Full Starts")]
    public string Strength;

    public string Dexterity;
    public string Perception;
    public string Mind;
    public string Charisma;
    public string Will;

    [Header("Other stats")]
    public string lDmg;
    public string lAcc;
    public string lEva;
    public string lDef;
    public string lWil;
    public string lCha;
    public string lLck;
    public string lSpd;
    public string lHp;
    public string lEp;
    public string lAp;

    public string lMagTech;

    [Header("Targets")]
    public string tFoe;
    public string tAlly;
    public string tAllFoes;
    public string tAllAllies;
    public string tAll;
    public string tSelf;

    [Header("Elements")]
    public string eFire;
    public string eIce;
    public string eIce2;
    public string eElectro;
    public string eEther;
    public string eFir;
    public string eElc;
    public string eEth;

    [Header("Misc")]
    public string mCantMiss;
    public string mImpact;
    public string mHealing;


    [Header("Loc things")]
    public string lBased;

    public string lA;
    public string lTo;
    public string lChance;
    public string lStars;

    public string lstars;


    public string lHe;
    public string lShe;
    public string lhe;
    public string lshe;


    /// <summary>
    /// Rarity labels that GetStarsDesc selects by star count.
    /// </summary>
    [Header("Item Types")]
    public string iPrice1;
    public string iPrice2;
    public string iPrice3;
    public string iPrice4;
    public string iPrice5;

    [Header("Char Types")]
    public string cPrice1;
    public string cPrice2;
    public string cPrice3;
    public string cPrice4;
    public string cPrice5;



    [Header("Recruitment Manager")]
    public string rmWantToJoin;
    public string rmCharDesc1;
    public string rmCharDesc2;
    public string rmCharDesc3;
    public string rmCharDesc4;
    public string rmCharDesc5;

    public string rmDexChar;
    public string rmStrChar;
    public string rmPerChar;
    public string rmMndChar;
    public string rmAndHisElementIs;
    public string rmAndHerElementIs;
    public string rmIsAMagicUser;
    public string rmIsATechUser;
    public string rmYouGetA;

    public string rmStarCharacterAndChanceTo;

    [Header("World Messages")]
    public string wmNoCoins;

    public string wmNoITC;
    public string wmItWasFree;
    public string wmITCSpent;
    public string wmCoinsSpent;
    public string wmIsNowHired;
    public string wmWontJoin;
    public string wmRosterIsFull;
    public string wmNotTired;
    public string wmImportOk;
    public string wmAlreadyImported;

    [Header("Other")]
    public string oAwakeIn;

    [Header("Advs")]
    public List<string> adMessage = new List<string>();


}

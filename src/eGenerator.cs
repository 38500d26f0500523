/*
 * Creates characters and equipment and copies them into the free slots held by eMachine. Gear is
 * cloned into free inventory slots with eClone rather than shared. The AddInv methods record each
 * clone in the LastCreated fields, so CreateCompanion can hand that same copy to the new
 * companion. GenNewChar rolls random stats for a fresh instance, the craft methods fill a weapon
 * from the craft shop's current UI state, and the roster methods end with SaveLoad.Instance.Save.
 */
using System.Collections.Generic;
using UnityEngine;

public class eGenerator : MonoBehaviour
{
    public Character rinDefault;
    public string[] manNames; // Names for random generator
    public string[] femNames; // Names for random generator
    public string[] uSurnames;

    public Weapon nullWeapon;
    public Device nullDevice;
    public Magic nullMagic;

    public PersonalData newCharData;

    /// <summary>
    /// Set by the matching AddInv method and cleared by RefreshLastCreated; these are read right
    /// after an AddInv call.
    /// </summary>
    private Weapon LastCreatedWeapon;
    private Device LastCreatedDevice;
    private Magic LastCreatedMagic;

    public static Weapon xWeapon;

    public List<Weapon> QuestWeapons = new List<Weapon>();

    public List<Weapon> pakWeapons = new List<Weapon>();
    public List<Device> pakDevices = new List<Device>();
    public List<Magic> pakMagic = new List<Magic>();

    public static eGenerator Instance;
    public Shader defaultShader;

    /// <summary>
    /// Copies every starter weapon, device and magic into inventory and sets the four stone
    /// counters to 5.
    /// </summary>
    public void InstalStartPak()
    {
        foreach (Weapon we in pakWeapons)
        {
            AddInvWeapon(we);
        }

        foreach (Device ve in pakDevices)
        {
            AddInvDevice(ve);
        }

        foreach (Magic ma in pakMagic)
        {
            AddInvMagic(ma);
        }

        SaveLoad.DEX_stone = 5;
        SaveLoad.PER_store = 5;
        SaveLoad.STR_stone = 5;
        SaveLoad.MND_stone = 5;
    }

    /// <summary>
    /// GD_MECHANIZM is looked up in the scene when its Instance is not yet set, because aNewLife is
    /// called on it next.
    /// </summary>
    public void CreateFirstCharacter()
    {
        if (GD_MECHANIZM.Instance == null)
        {
            GD_MECHANIZM.Instance = GameObject.FindObjectOfType<GD_MECHANIZM>();
        }

        GD_MECHANIZM.Instance.aNewLife();

        // Player slot 0 becomes a copy of rinDefault and the only team member, then receives a
        // copy of quest weapon 0 as its weapon.
        Character playerChar = (Character)eMachine.Instance.charSlots_Player[0];
        playerChar.eClone(rinDefault);
        RinTeamManager.Instance.inTeam.Clear();
        RinTeamManager.Instance.inTeam.Add(playerChar);

        playerChar.weapon = AddInvWeaponByID(0);
        
    }

    /// <summary>
    /// Clears the LastCreated fields first, so each one only holds a copy made during this call.
    /// </summary>
    public void CreateCompanion(Character theChar)
    {
        RefreshLastCreated();
        // With no free character slot, a roster-full message is shown and nothing is added.
        Character nRin = eMachine.Instance.FindFreeCharacter();
        if (nRin == null)
        {
            WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmRosterIsFull, MessageTypeWin.ERROR);
            return;
        }
        nRin.eClone(theChar);

        if(theChar.weapon != null)
        {
            this.AddInvWeapon(theChar.weapon);
            // The inventory copy, not theChar's own item, is set on both weapon and weaponGame;
            // magic and device follow the same pattern.
            nRin.weapon = nRin.weaponGame = this.LastCreatedWeapon;
        }

        if (theChar.magic != null)
        {
            this.AddInvMagic(theChar.magic);
            nRin.magic = nRin.magicGame = this.LastCreatedMagic;
        }

        if (theChar.device != null)
        {
            this.AddInvDevice(theChar.device);
            nRin.device = nRin.deviceGame = this.LastCreatedDevice;
        }

        RinTeamManager.Instance.inTeam.Add(nRin);
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Instantiates a copy of the source so the original asset is untouched, then fills in its
    /// name, stars, damage and actions from the craft shop.
    /// </summary>
    public Weapon MakeNewWeapon(Weapon sourceWeapon)
    {
        Weapon newWeapon = Instantiate(sourceWeapon);
        this.IniWeaponFromInfo(newWeapon, KOI.Instance.craftShop.currentPref.GetComponent<CraftInfo>());

        return newWeapon;
    }

    public void LoadCraftedDataFromPrefab(Weapon theWeapon, CraftInfo sourcePref)
    {
        // Does nothing if either argument is null.
        if (theWeapon == null || sourcePref == null) return;

        theWeapon.prefab = sourcePref.coreModel;
        theWeapon.Stance_id = sourcePref.standeID;
        theWeapon.Stance_name = sourcePref.stanceName;
        theWeapon.the_stat = sourcePref.dmgType;
        theWeapon.icon = sourcePref.icon;
        theWeapon.referal_tag = sourcePref.CraftPrefabName;
    }

    public void IniWeaponFromInfo(Weapon theWeapon, CraftInfo sourcePref)
    {
        CraftWeapons craftShop = KOI.Instance.craftShop;
        theWeapon.name = craftShop.wName.text;
        theWeapon.starz = craftShop.starsRate;
        // dmgLV is divided by 100, so a level of 150 gives Damage 1.5; the float divisor keeps the
        // fraction.
        theWeapon.Damage = craftShop.dmgLV / 100f;

        // Only skill slots that hold an action are appended, after any actions the weapon already
        // has.
        foreach (CraftSkillSlot skill in craftShop.skillList)
        {
            if(skill.innerAction != null)
            {
                theWeapon.actions.Add(skill.innerAction);
            }
        }
    }

    /// <summary>
    /// Copies a weapon into a free weapon slot, keeps its referal_tag, and saves; with no free slot
    /// it logs and returns.
    /// </summary>
    public void MakeWeaponReal(Weapon original)
    {
        Weapon NewWeapon = eMachine.Instance.FindFreeWeapon();

        if (NewWeapon == null)
        {
            Debug.Log("Error! Roster is full!");
            return;
        }

        NewWeapon.eClone(original);
        NewWeapon.referal_tag = original.referal_tag;
        SaveLoad.Instance.Save();
    }

    public theStat GetRandomStat()
    {
        theStat toRet = theStat.STR;

        // Unity's integer Random.Range excludes its maximum, so the roll is 1 to 4 and each case
        // is equally likely; GetRandomElement rolls the same way.
        switch (Random.Range(1, 5))
        {
            case 1:
                toRet = theStat.STR;
                break;
            case 2:
                toRet = theStat.DEX;
                break;
            case 3:
                toRet = theStat.PER;
                break;
            case 4:
                toRet = theStat.MND;
                break;
        }

        return toRet;
    }

    /// <summary>
    /// Returns statBonus when both stats match and 0 otherwise; GenNewChar uses it to favour the
    /// character's main stat.
    /// </summary>
    public int GetStatBonus(theStat statX, theStat statY, int statBonus)
    {
        int toReturn = 0;
        if (statX == statY)
        {
            toReturn = statBonus;
        }
        return toReturn;
    }

    public int GetElemBonus(theElement statX, theElement statY, int statBonus)
    {
        int toReturn = 0;
        if (statX == statY)
        {
            toReturn = statBonus;
        }
        return toReturn;
    }

    public theElement GetRandomElement()
    {
        theElement toRet = theElement.FIRE;

        switch (Random.Range(1, 5))
        {
            case 1:
                toRet = theElement.FIRE;
                break;
            case 2:
                toRet = theElement.ICE;
                break;
            case 3:
                toRet = theElement.ELECTRO;
                break;
            case 4:
                toRet = theElement.ETHER;
                break;
        }

        return toRet;
    }

    /// <summary>
    /// Instantiates the source first and clones from that copy into targetChar, then overrides
    /// stat, element and stars and marks it purchased.
    /// </summary>
    public void ImportCharacter(Character targetChar, Character sourceChar, int Starz, theStat xStat, theElement xElement)
    {
        Character newChar = Instantiate(sourceChar);
        targetChar.eClone(newChar);

        targetChar.cStat = xStat;
        targetChar.cElement = xElement;
        targetChar.starz = Starz;

        targetChar.isPurchased = true;
    }

    /// <summary>
    /// Builds a new random character from a template; legendary templates keep their own name.
    /// </summary>
    public Character GenNewChar(Character sourceChar, int Stars)
    {
        Character newChar = Instantiate(sourceChar);
        newChar.charTag = "_";

        if (newChar.legendary == false)
        {
            newChar.name = this.MakeRandomName(newChar.cGender);
        }

        newChar.cStat = GetRandomStat();
        newChar.cElement = GetRandomElement();

        newChar.starz = Stars;

        // Each stat rolls from 1 + Stars to 9 + Stars, and the matching main stat raises the
        // minimum by 4 and adds 2 afterwards. For Stars 2 and a STR character, strength rolls
        // 7..11 plus 2, so 9..13, while dexterity rolls 3..11.
        newChar.strength = Random.Range((1 + this.GetStatBonus(theStat.STR, newChar.cStat, 4) + Stars), (10 + Stars)) + this.GetStatBonus(theStat.STR, newChar.cStat, 2);
        newChar.dexterity = Random.Range((1 + this.GetStatBonus(theStat.DEX, newChar.cStat, 4) + Stars), (10 + Stars)) + this.GetStatBonus(theStat.DEX, newChar.cStat, 2);
        newChar.perception = Random.Range((1 + this.GetStatBonus(theStat.PER, newChar.cStat, 4) + Stars), (10 + Stars)) + this.GetStatBonus(theStat.PER, newChar.cStat, 2);
        newChar.mind = Random.Range((1 + this.GetStatBonus(theStat.MND, newChar.cStat, 4) + Stars), (10 + Stars)) + this.GetStatBonus(theStat.MND, newChar.cStat, 2);

        // The same roll is tied to the element: ELECTRO raises tech, ICE raises will, FIRE raises
        // charizma and ETHER raises luck.
        newChar.tech = Random.Range((1 + this.GetElemBonus(theElement.ELECTRO, newChar.cElement, 4) + Stars), (10 + Stars)) + this.GetElemBonus(theElement.ELECTRO, newChar.cElement, 2);
        newChar.will = Random.Range((1 + this.GetElemBonus(theElement.ICE, newChar.cElement, 4) + Stars), (10 + Stars)) + this.GetElemBonus(theElement.ICE, newChar.cElement, 2);
        newChar.charizma = Random.Range((1 + this.GetElemBonus(theElement.FIRE, newChar.cElement, 4) + Stars), (10 + Stars)) + this.GetElemBonus(theElement.FIRE, newChar.cElement, 2);
        newChar.luck = Random.Range((1 + this.GetElemBonus(theElement.ETHER, newChar.cElement, 4) + Stars), (10 + Stars)) + this.GetElemBonus(theElement.ETHER, newChar.cElement, 2);

        return newChar;
    }

    /// <summary>
    /// Copies QuestWeapons[the_ID] into a free inventory slot and returns it; unlike AddInvWeapon,
    /// it leaves LastCreatedWeapon unchanged.
    /// </summary>
    public Weapon AddInvWeaponByID(int the_ID)
    {
        Weapon newWeapon = eMachine.Instance.FindFreeInvWeapon();
        newWeapon.eClone(this.QuestWeapons[the_ID]);

        return newWeapon;
    }

    /// <summary>
    /// Each AddInv method clones into a free inventory slot from eMachine and records the copy for
    /// CreateCompanion.
    /// </summary>
    public void AddInvWeapon(Weapon toAdd)
    {
        Weapon newWeapon = eMachine.Instance.FindFreeInvWeapon();
        newWeapon.eClone(toAdd);

        this.LastCreatedWeapon = newWeapon;
    }

    public void AddInvMagic(Magic toAdd)
    {
        Magic newMagic = eMachine.Instance.FindFreeInvMagic();
        newMagic.eClone(toAdd);

        this.LastCreatedMagic = newMagic;
    }

    public void AddInvDevice(Device toAdd)
    {
        Device newDevice = eMachine.Instance.FindFreeInvDevice();
        newDevice.eClone(toAdd);

        this.LastCreatedDevice = newDevice;
    }

    private void RefreshLastCreated()
    {
        this.LastCreatedDevice = null;
        this.LastCreatedMagic = null;
        this.LastCreatedWeapon = null;
    }

    /// <summary>
    /// Places a copy of a character in a free roster slot, copies its char_ref, sets up its NPC
    /// data from that reference and saves; with no free slot it logs and returns.
    /// </summary>
    public void InFlesh(Character original)
    {
        Character NewChar = eMachine.Instance.FindFreeCharacter();

        if (NewChar == null)
        {
            Debug.Log("Error! Roster is full!");
            return;
        }

        NewChar.eClone(original);
        NewChar.char_ref = original.char_ref;
        NewChar.npc.InstalNPC(NewChar, NewChar.char_ref);
        SaveLoad.Instance.Save();
    }

    /// <summary>
    /// Joins a random first name for M or F to a random surname with a space; any other gender
    /// gives "Noone".
    /// </summary>
    public string MakeRandomName(Gender cGender)
    {
        string toReturn = "Noone";
        if (cGender == Gender.M)
        {
            toReturn = manNames[Random.Range(0, manNames.Length)] + " " + uSurnames[Random.Range(0, uSurnames.Length)];
        }
        else if (cGender == Gender.F)
        {
            toReturn = femNames[Random.Range(0, femNames.Length)] + " " + uSurnames[Random.Range(0, uSurnames.Length)];
        }
        return toReturn;
    }
}

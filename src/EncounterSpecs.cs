/*
 * Rebuilds a battle encounter from a template container. The container is cloned, and each hero is
 * regenerated at the Starz level, rearmed through ReEquip, sometimes given a random magic or
 * device, and raised by rank. The clone is kept in a static field shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class EncounterSpecs : MonoBehaviour
{   
    //WEAPONS////
    public List<Weapon> STR_weapons = new List<Weapon>();
    public List<Weapon> DEX_weapons = new List<Weapon>();
    public List<Weapon> PER_weapons = new List<Weapon>();
    public List<Weapon> MND_weapons = new List<Weapon>();
    /////////////

    public List<Device> DevList = new List<Device>();
    public List<Magic> MagList = new List<Magic>();

    public int Starz;
    public int rank;


    /// <summary>
    /// Each RecountEncounter call destroys the previous clone, so a container it returned must not
    /// be kept past the next call.
    /// </summary>
    private static HeroesContainer modEvent;

    public HeroesContainer RecountEncounter(HeroesContainer currentEvent)
    {
        if (modEvent != null)
        {
            Destroy(modEvent);
        }
        modEvent = Instantiate(currentEvent);

        foreach (var item in modEvent.heroes)
        {
            // Looks up the template hero at the same list position and builds the new character
            // from that template.
            item.character = eGenerator.Instance.GenNewChar(currentEvent.heroes[modEvent.heroes.IndexOf(item)].character, Starz);

            Weapon opWpn = ReEquip(item.character.cStat);
            if (opWpn != null)
            {
                item.character.weaponGame = item.character.weapon = opWpn;
            }

            // Random.Range with ints excludes the upper bound, so the roll is 1 to 99; with
            // r_magtech_chance 30, rolls 1 to 30 succeed.
            int rndMag = Random.Range(1,100);
            if (rndMag <= currentEvent.r_magtech_chance)
            {
                // Mages draw from MagList and everyone else from DevList; an empty list grants
                // nothing.
                if(item.character.isMage && MagList.Count > 0)
                {
                    item.character.magicGame = item.character.magic = MagList[Random.Range(0, MagList.Count)];
                }
                else if (!item.character.isMage && DevList.Count > 0)
                {
                    item.character.deviceGame = item.character.device = DevList[Random.Range(0, DevList.Count)];
                }


            }

            // With rank 2, damage, eva, luck and acc each rise by 2.
            item.character.damage += rank;
            item.character.eva += rank;
            item.character.luck += rank;
            item.character.acc += rank;


        }

        return modEvent;
    }

    //WEAPONS////
    public Weapon ReEquip(theStat primeStat) {
        // Returns a random weapon from the list that matches the stat. It returns null when that
        // list is empty or the stat is none of the four, and the caller then keeps the current
        // weapon.
        switch (primeStat) {
            case theStat.STR:
                if (STR_weapons.Count > 0) {
                    return STR_weapons[UnityEngine.Random.Range(0, STR_weapons.Count)];
                }
                break;
            case theStat.DEX:
                if (DEX_weapons.Count > 0) {
                    return DEX_weapons[UnityEngine.Random.Range(0, DEX_weapons.Count)];
                }
            break;
            case theStat.PER:
                if (PER_weapons.Count > 0) {
                    return PER_weapons[UnityEngine.Random.Range(0, PER_weapons.Count)];
                }
            break;
            case theStat.MND:
                if (MND_weapons.Count > 0) {
                    return MND_weapons[UnityEngine.Random.Range(0, MND_weapons.Count)];
                }
            break;
            
        }


        return null;
    }

}

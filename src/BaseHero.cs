/*
 * Serializable plain data for a hero: health and mana pairs, integer stats, icon, base attack kind
 * and the attacks it can use, held as BaseAttack components.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseHero
{
    public enum BaseAttackType {MELEE, GUN, PSY, MAGIC }

    public string name;
    public float baseHP;
    public float curHP;
    public float baseMP;
    public float curMP;
    public int STR;
    public int INT;
    public int DEX;
    public int EVA;
    public int SPD;
    public float H_Close;
    public Sprite icon;
    public BaseAttackType ATT_TYPE;

    public List<BaseAttack> attackList = new List<BaseAttack>();
}

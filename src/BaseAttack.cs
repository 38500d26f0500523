/*
 * Holds the data for one attack as a serializable Unity component: its costs, damage, timing,
 * effect prefabs, target body part and narrator lines. It has no behaviour of its own, so other
 * code reads these fields.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseAttack : MonoBehaviour
{
    public enum attackType { MELEE, MAGIC, DEVICE, SKILL, SPECIAL, ITEM, DARKNESS }
    public enum targetBodyPart { DEFAULT, BODY, HEAD, UNDER, HAND, SPECIAL }

    public string attackName;
    public string attackDescription;
    public float enCost;
    public float attackDamage = 50;
    public float apCost = 10;
    public attackType attType;
    public float cast_time;
    public float wait_before_damage;
    public float projSpeed = 0.5f;
    public float weaponLength=1; //the length of the weapon! For position of the effect!
    public GameObject casterEffect;
    public GameObject casterHandEffect;
    public GameObject projectileEffect;
    public GameObject damageEffect;
    public GameObject globalEffect;
    public float projEnds = 0.001f;
    public targetBodyPart target_bodypart;

    /// <summary>
    /// Narrator lines for this attack; the list starts empty, not null.
    /// </summary>
    public List<string> narrator = new List<string>();
}

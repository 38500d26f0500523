/*
 * Item type adding no members; the weapon stats live in ItemBase itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon : ItemBase {

}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An encounter prefab: the enemy fighters of one battle, in slot order. Fighters beyond the enemy
/// slots of the battle stage wait as reinforcements. r_magtech_chance is the 1..99 roll at or below
/// which a regenerated fighter gets a magic (mages) or a device (others).
/// </summary>
public class HeroesContainer : MonoBehaviour
{
    public List<HeroContainer> heroes = new List<HeroContainer>();
    public int r_magtech_chance;
}

using UnityEngine;

/// <summary>
/// An effect slot of the crafting screen (CraftWeapons.effSlots). Nothing in the game reads or sets
/// anything on it yet.
/// </summary>
public class CraftEffSlot : MonoBehaviour
{
}

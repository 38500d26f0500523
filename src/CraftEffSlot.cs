using UnityEngine;

/// <summary>
/// An effect slot of the crafting screen (CraftWeapons.effSlots).
/// </summary>
public class CraftEffSlot : MonoBehaviour
{
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The consumables a fighter brings into battle (HeroController.itemContainer); an item's index here
/// is the index SelectItemAction takes.
/// </summary>
public class ItemContainer : MonoBehaviour
{
    public List<BattleItem> items = new List<BattleItem>();
}

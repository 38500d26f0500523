using System;

/// <summary>
/// A consumable a fighter can use in battle; its action is the item's effect.
/// </summary>
[Serializable]
public class BattleItem
{
    public Consumable Item;

    /// <summary>
    /// Uses up one charge of the item's action. An action with unlimited uses (Amount -1000) is not
    /// counted.
    /// </summary>
    public void UseItem()
    {
        if (Item.Action.IsUseAmount())
        {
            Item.Action.Amount--;
        }
    }
}

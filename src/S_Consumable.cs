using System;

/// <summary>
/// A stack of one consumable; count is the number of units.
/// </summary>
[Serializable]
public class S_Consumable : S_Common
{
    public int count;

    public S_Consumable(ItemBase item, int count) : base(item.tag, ItemType.Consumable, string.Empty)
    {
        this.count = count;
    }

    /// <summary>
    /// A new stack (new id) of the same consumable holding count units.
    /// </summary>
    public S_Consumable(S_Consumable other, int count) : base(other.tag, ItemType.Consumable, string.Empty)
    {
        this.count = count;
    }
}

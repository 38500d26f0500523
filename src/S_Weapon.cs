using System;

[Serializable]
public class S_Weapon : S_Common
{
    public S_Weapon(ItemBase item, string charTagEquip) : base(item.tag, ItemType.Weapon, charTagEquip)
    {
    }

    /// <summary>
    /// A new instance (new id, not in the cart) of the same weapon with the given owner.
    /// </summary>
    public S_Weapon(S_Weapon other, string charTagEquip) : base(other.tag, ItemType.Weapon, charTagEquip)
    {
    }
}

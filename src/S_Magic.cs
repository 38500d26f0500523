using System;

[Serializable]
public class S_Magic : S_Common
{
    public S_Magic(ItemBase item, string charTagEquip) : base(item.tag, ItemType.Magic, charTagEquip)
    {
    }

    /// <summary>
    /// A new instance (new id, not in the cart) of the same magic with the given owner.
    /// </summary>
    public S_Magic(S_Magic other, string charTagEquip) : base(other.tag, ItemType.Magic, charTagEquip)
    {
    }
}

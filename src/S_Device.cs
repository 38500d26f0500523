using System;

[Serializable]
public class S_Device : S_Common
{
    public S_Device(ItemBase item, string charTagEquip) : base(item.tag, ItemType.Device, charTagEquip)
    {
    }

    /// <summary>
    /// A new instance (new id, not in the cart) of the same device with the given owner.
    /// </summary>
    public S_Device(S_Device other, string charTagEquip) : base(other.tag, ItemType.Device, charTagEquip)
    {
    }
}

using System;

/// <summary>
/// Saved state of one inventory or trader item. id is unique per instance; tag and type find the
/// definition in ItemsContainer. An empty charTagEquip means no owner.
/// </summary>
[Serializable]
public class S_Common
{
    public string id;
    public string tag;
    public string charTagEquip;
    public ItemType type;
    public bool isEquipped;
    public bool inCart;

    /// <summary>
    /// A new instance gets a new id. A non-empty charTagEquip makes it equipped by that character.
    /// </summary>
    protected S_Common(string tag, ItemType type, string charTagEquip)
    {
        id = Guid.NewGuid().ToString();
        this.tag = tag;
        this.type = type;
        this.charTagEquip = charTagEquip;
        isEquipped = !string.IsNullOrEmpty(charTagEquip);
    }

    public void Equip(string charTag)
    {
        charTagEquip = charTag;
        isEquipped = true;
    }

    public void DeEquip()
    {
        charTagEquip = string.Empty;
        isEquipped = false;
    }
}

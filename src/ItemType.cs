/// <summary>
/// Five item kinds numbered zero to four, Weapon first, Trash last.
/// </summary>
public enum ItemType
{
	Weapon = 0,
    Device,
    Consumable,
    Magic,
    Trash
}

/// <summary>
/// Three icon kinds: Enemy at zero, then Chest and Hide.
/// </summary>
public enum IconType
{
    Enemy,
    Chest,
    Hide
}

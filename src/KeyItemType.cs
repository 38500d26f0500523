/// <summary>
/// Three key item kinds: Quest at zero, then Ally and World.
/// </summary>
public enum KeyItemType
{
    Quest,
    Ally,
    World
}

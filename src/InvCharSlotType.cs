/// <summary>
/// Two slot kinds: Weapon at zero and DevMag at one.
/// </summary>
public enum InvCharSlotType
{
    Weapon,
    DevMag
}

/// <summary>
/// Three movement kinds: LEAP at zero, WALK at one, and NONE at two.
/// </summary>
public enum MovementType
{
    LEAP,
    WALK,
    NONE
}

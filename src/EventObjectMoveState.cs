/// <summary>
/// Three movement states: Wait at zero, then Move and Chase.
/// </summary>
public enum EventObjectMoveState
{
    Wait,
    Move,
    Chase
}

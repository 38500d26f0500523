/// <summary>
/// Seventeen parameters numbered implicitly from Hp at zero to Morale at sixteen.
/// </summary>
public enum CharacterParams
{
    Hp,
    Ep,
    Ap,
    Strength,
    Dexterity,
    Perception,
    Mind,
    Will,
    Charizma,
    Luck,
    Damage,
    Acc,
    Defense,
    Eva,
    Tech,
    Speed,
    Morale
}

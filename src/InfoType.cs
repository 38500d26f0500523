/// <summary>
/// Three info categories: Corruption at zero, then World and Fraction.
/// </summary>
public enum InfoType
{
    Corruption = 0,
    World,
    Fraction
}

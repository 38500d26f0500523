/// <summary>
/// Three values, Aexecuters at zero, then SIC and Corruption.
/// </summary>
public enum AeternumType
{
	Aexecuters = 0,
	SIC,
    Corruption
}

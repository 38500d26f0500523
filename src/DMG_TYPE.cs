/// <summary>
/// Six damage kinds numbered zero to five, each named after a stat.
/// </summary>
public enum DMG_TYPE
{
	STR_BASED,
	MAG_BASED,
	DEX_BASED,
	TECH_BASED,
	PER_BASED,
	MND_BASED
}

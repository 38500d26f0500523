/// <summary>
/// Six base categories numbered zero to five, with MONSTER last at five.
/// </summary>
public enum BaseClass
{
	FIGHTER = 0,
	AGILE,
	RANGED,
	DEVICER,
	MAGE,
    MONSTER
}

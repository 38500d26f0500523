/// <summary>
/// Nine faction values numbered zero to eight, with NONE at zero.
/// </summary>
public enum FRACTIONS
{
	NONE = 0,
	SLAYER,
	PITATES,
	LORDS,
	HEROES,
	MAGES,
	GOVERNMENT,
	AETERNUM,
    CORRUPTION
}

/// <summary>
/// Ten location values numbered zero to nine, NONE first and BASE last.
/// </summary>
public enum CITY_LIST
{
	NONE = 0,
	ANY,
	PIRATE_BASE,
	WIND_VILLAGE,
	MAGE_TOWER,
	ETERNAL_CITY,
	CASTLE_LORDS,
	OLD_IMPERIAL,
	IN_TEAM,	
	BASE
}

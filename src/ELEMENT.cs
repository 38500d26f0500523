/// <summary>
/// Eighteen element values numbered zero to seventeen; NONE is zero and ICE is nine.
/// </summary>
public enum ELEMENT
{
	NONE,
	DAMAGE,
	MELEE,
	RANGE,
	MAGIC,
	DEVICE,
	DEV_PARTNER,
	ITEM,
	DANGER,

	ICE,
	FIRE,
	WATER,
	THUNDER,
    DARK,
    LIGHT,
	EARTH,
    HEAL,
    ETHER
	
}

/// <summary>
/// Six attachment points numbered zero to five, starting with WEAPON.
/// </summary>
public enum AttachWeapon
{
	WEAPON = 0,
	L_HAND,
	R_HAND,
	DEVICE,
	DEV_PARTNER,
	D_HOLDER
}

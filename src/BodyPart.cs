/// <summary>
/// Seven body parts numbered zero to six, with DEFAULT at zero.
/// </summary>
public enum BodyPart
{
	DEFAULT = 0,
	HEAD,
	BODY,
	WEAPON,
	L_HAND,
	R_HAND,
    SPECIAL
}

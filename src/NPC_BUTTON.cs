/// <summary>
/// Five button values: SILENT at zero, then TALK, TRADE, HEAL and ATTACK.
/// </summary>
public enum NPC_BUTTON
{
    SILENT,
	TALK,
	TRADE,
	HEAL,
    ATTACK
}

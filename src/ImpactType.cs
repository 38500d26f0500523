/// <summary>
/// Five impact kinds numbered zero to four, DAMAGE first, DEBATE last.
/// </summary>
public enum ImpactType
{
	DAMAGE,
	HEALING,
	CHANGE,
	ULTA,
	DEBATE
}

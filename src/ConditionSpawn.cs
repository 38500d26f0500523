/// <summary>
/// Two spawn condition kinds: Percent at zero and GlobalVars at one.
/// </summary>
public enum ConditionSpawn
{
	Percent  = 0,
	GlobalVars
}

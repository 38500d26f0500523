/// <summary>
/// Three lore kinds: Skill at zero, then Magic and Device.
/// </summary>
public enum LoreType
{
	Skill = 0,
	Magic,
	Device
}

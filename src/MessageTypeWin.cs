/// <summary>
/// Three message tones: ERROR at zero, NEUTRAL at one, GOOD at two.
/// </summary>
public enum MessageTypeWin
{
	ERROR = 0,
	NEUTRAL,
	GOOD
}

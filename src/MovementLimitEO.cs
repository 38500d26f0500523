/// <summary>
/// Two movement limits: Region at zero and World at one.
/// </summary>
public enum MovementLimitEO
{
	Region = 0,
	World
}

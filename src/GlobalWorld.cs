/// <summary>
/// Static holder for one process-wide boolean flag that starts out false.
/// </summary>
public static class GlobalWorld
{
	public static bool phil_thinks_stupid = false;
}

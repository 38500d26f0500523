using UnityEngine;

/// <summary>
/// "Not tired" window of the sleep screen (SleepingMode.noSleepW).
/// </summary>
public class NoSleepWin : MonoBehaviour
{
}

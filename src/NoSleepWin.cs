using UnityEngine;

/// <summary>
/// "Not tired" window of the sleep screen (SleepingMode.noSleepW). SleepingMode shows the
/// wmNotTired message instead, so nothing calls into it.
/// </summary>
public class NoSleepWin : MonoBehaviour
{
}

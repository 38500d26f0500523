using UnityEngine;

/// <summary>
/// The comic-strip panel. eMachine.Awake publishes its ComixPanel here; nothing else is used.
/// </summary>
public class ComixController : MonoBehaviour
{
    public static ComixController Instance;
}

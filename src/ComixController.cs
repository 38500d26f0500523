using UnityEngine;

/// <summary>
/// The comic-strip panel. eMachine.Awake publishes its ComixPanel here.
/// </summary>
public class ComixController : MonoBehaviour
{
    public static ComixController Instance;
}

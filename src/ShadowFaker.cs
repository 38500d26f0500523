using UnityEngine;

/// <summary>
/// A flat fake shadow under an actor, spread wider during a close-up talk (ExpandShadow) and set
/// back afterwards (RestoreShadow). Shadows are art and nothing is drawn, so both leave it as it is.
/// </summary>
public class ShadowFaker : MonoBehaviour
{
    public void ExpandShadow()
    {
    }

    public void RestoreShadow()
    {
    }
}

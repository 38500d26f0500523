using UnityEngine;

/// <summary>
/// A flat fake shadow under an actor. During a close-up talk it is spread wider (ExpandShadow)
/// and afterwards set back to its own size (RestoreShadow).
/// </summary>
public class ShadowFaker : MonoBehaviour
{
    public Transform shadow;
    public float expandFactor = 2f;

    private Vector3 normalScale;
    private bool expanded;

    public void ExpandShadow()
    {
        if (!expanded)
        {
            normalScale = shadow.localScale;
            expanded = true;
        }
        shadow.localScale = normalScale * expandFactor;
    }

    public void RestoreShadow()
    {
        if (expanded)
        {
            shadow.localScale = normalScale;
            expanded = false;
        }
    }
}

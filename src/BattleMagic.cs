using UnityEngine;

/// <summary>
/// Added to a fighter by HeroController.CreateMagic; holds the fighter's Magic asset.
/// </summary>
public class BattleMagic : MonoBehaviour
{
    public Magic magic;
}

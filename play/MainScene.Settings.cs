// The main scene's language, settings, promo codes, purchases and hints.
using UnityEngine;

public static partial class MainScene
{
    static void BuildSettings(Transform r, KOI koi, Transform prefabs)
    {
    }
}

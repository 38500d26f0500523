// The main scene's equipment, the market, selling, crafting and rewards.
using UnityEngine;

public static partial class MainScene
{
    static void BuildItems(Transform r, KOI koi, Transform prefabs)
    {
    }
}

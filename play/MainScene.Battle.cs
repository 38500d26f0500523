// The main scene's grind zone and battle: sectors, the battle stage, fighters' UI, the combat menu and the tutorial.
using UnityEngine;

public static partial class MainScene
{
    static void BuildBattle(Transform r, KOI koi, Transform prefabs)
    {
    }
}

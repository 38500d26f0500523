// The main scene's the crew menu, the character sheet, recruiting, firing and stat upgrades.
using UnityEngine;

public static partial class MainScene
{
    static void BuildCrew(Transform r, KOI koi, RinTeamManager team, Transform prefabs)
    {
    }
}

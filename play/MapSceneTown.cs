// The Map scene's town: its menu (trade).
using UnityEngine;

public static partial class MapScene
{
    /// <summary>
    /// The town menu is created hidden. The town object's onAction shows it, Leave hides it, and
    /// the trade widgets are built inside it.
    /// </summary>
    static void BuildTown(Transform hud, Transform prefabs, PlaceObject town, Trader trader)
    {
        GameObject menu = Ui.Obj("TownMenu", hud, false);
        Transform m = menu.transform;
        town.onAction.AddListener(() => menu.SetActive(true));
        Ui.Text("TownName", m, "Harbour town");
        BuildTrade(hud, prefabs, trader, m);
        Ui.Button("LeaveTown", m, () => menu.SetActive(false), "Leave");
    }
}

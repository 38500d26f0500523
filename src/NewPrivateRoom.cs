using UnityEngine;

/// <summary>
/// The player's room, the hub between trips. KOI.NewRoom is the room in the scene: the static
/// EnterTheRoom shows it from anywhere (menu, sleep, craft, grind, transitions) and
/// ClosePrivateRoom hides it when the ship deck opens. A story stage that carries this component
/// counts as a room too (SceneEvent switches the game mode to P_ROOM for it).
/// </summary>
public class NewPrivateRoom : MonoBehaviour
{
    /// <summary>
    /// True while a room is shown.
    /// </summary>
    public static bool RoomShow;

    public static void EnterTheRoom()
    {
        WorldManager.currentGameMode = GameMode.P_ROOM;
        RinTownBase.GuiSelectionAvailabe = true;
        RoomShow = true;
        KOI.Instance.NewRoom.gameObject.SetActive(true);
    }

    public void ClosePrivateRoom()
    {
        RoomShow = false;
        gameObject.SetActive(false);
    }
}

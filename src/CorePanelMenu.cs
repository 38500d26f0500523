using UnityEngine;

/// <summary>
/// The room's main menu panel (PrivateRoom.coreMenu), shown on entering the room and hidden on
/// leaving it.
/// </summary>
public class CorePanelMenu : MonoBehaviour
{
    public void ShowThis()
    {
        gameObject.SetActive(true);
    }

    public void HideThis()
    {
        gameObject.SetActive(false);
    }
}

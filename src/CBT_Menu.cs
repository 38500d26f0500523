using UnityEngine;

/// <summary>
/// Closed-beta-test menu of the start screen (BeginMenu.cbt_menu_launch).
/// </summary>
public class CBT_Menu : MonoBehaviour
{
}

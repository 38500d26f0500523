using UnityEngine;

/// <summary>
/// Closed-beta-test menu of the start screen (BeginMenu.cbt_menu_launch). Nothing in the game
/// calls into it.
/// </summary>
public class CBT_Menu : MonoBehaviour
{
}

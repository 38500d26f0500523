/*
 * Toggles an exit confirmation panel together with the adventure UI's show and hide calls, and
 * quits the application when the player confirms.
 */
using UnityEngine;

public class ExitDemoButton : MonoBehaviour
{
    public GameObject ExitDemoPanel;

    public void ExitDemoYes() {
        Application.Quit();
    }

    public void ExitDemoNo() {
        ExitDemoPanel.SetActive(false);
        Player.Instance.adventureData.UIWinHide();
    }

    public void LoadExitDemoButton() {
        ExitDemoPanel.SetActive(true);
        Player.Instance.adventureData.UIWinShow();
    }

}

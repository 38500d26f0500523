/*
 * Keeps a dialogue log as one static rich-text string shared by every instance and copies it into
 * a UI Text after each change. NPC lines are tagged with the current actor name from WorldManager,
 * player lines with SaveLoad.charName, and each line ends in a newline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogShower : MonoBehaviour {

    public static string TextLog = string.Empty;
    public Text ShowLogText;
    public GameObject LogPanel;
    public GameObject Fader;

    public static LogShower Instance;

    public List<string> HideText;

    public void UpdateArchive()
    {
        ShowLogText.text = TextLog;
    }

    public void ClearLog()
    {
        TextLog = string.Empty;
        UpdateArchive();
    }

    /// <summary>
    /// Instance is assigned in Start, so code that runs during Awake cannot rely on it yet.
    /// </summary>
    void Start () {
        Instance = this;
	}

    public void AddNPCLine(string texter)
    {
        // Empty NPC lines are skipped, but player lines have no such check.
        if (texter == string.Empty) { return; } // do NOT add empty
        TextLog = TextLog + "<color=#ff7373>" + WorldManager.Instance.ActorName.text + ": </color>" + texter + "\n";
        UpdateArchive();
    }

    public void ShowHideLog()
    {
        LogPanel.SetActive(!LogPanel.activeSelf);
        // Fader takes the panel's new state, so the two show or hide together.
        Fader.SetActive(LogPanel.activeSelf);
    }


    public void AddPlayerLine(string texter)
    {
        TextLog = TextLog + "<color=#35bf4d>" + SaveLoad.charName + ": </color>" + texter + "\n";
        UpdateArchive();
    }
}

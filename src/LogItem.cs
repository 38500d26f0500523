/*
 * Passes its own label text to the owning log's SelectItem when Action runs.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class LogItem : MonoBehaviour {

    public Text itemText;
    public UILogBase log;

    public void Action()
    {
        log.SelectItem(itemText.text);
    }
}

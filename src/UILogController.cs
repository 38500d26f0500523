using UnityEngine;

/// <summary>
/// The logbook: shows one page at a time. uiLogItemPref is the list row the pages instantiate
/// (RectTransform, LogItem and its Text).
/// </summary>
public class UILogController : MonoBehaviour
{
    public GameObject uiLogItemPref;
    public UILogBase[] logs;

    public static UILogController Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows page index, hides the others and fills the shown page.
    /// </summary>
    public void SelectLog(int index)
    {
        for (int i = 0; i < logs.Length; i++)
        {
            logs[i].gameObject.SetActive(i == index);
        }

        logs[index].Init();
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the logbook pages. Each SelectSubLog lists one group of entries under rectListItems;
/// the base part clears the previous list and the detail texts.
/// </summary>
public abstract class UILogBase : MonoBehaviour
{
    public RectTransform rectListItems;
    public List<GameObject> tempItems = new List<GameObject>();
    public Text textDescription;
    public Text textNote;

    /// <summary>
    /// Opens the page on sub-log 4, the list of all entries.
    /// </summary>
    public virtual void Init()
    {
        SelectSubLog4();
    }

    public virtual void SelectSubLog1()
    {
        ClearList();
    }

    public virtual void SelectSubLog2()
    {
        ClearList();
    }

    public virtual void SelectSubLog3()
    {
        ClearList();
    }

    public virtual void SelectSubLog4()
    {
        ClearList();
    }

    /// <summary>
    /// Empties the detail texts; the page then fills them for the clicked entry.
    /// </summary>
    public virtual void SelectItem(string name)
    {
        textDescription.text = string.Empty;
        textNote.text = string.Empty;
    }

    void ClearList()
    {
        for (int i = 0; i < tempItems.Count; i++)
        {
            Destroy(tempItems[i]);
        }
        tempItems.Clear();

        textDescription.text = string.Empty;
        textNote.text = string.Empty;
    }
}

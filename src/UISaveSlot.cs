/*
 * One save entry on the file screen. Init fills its texts from a SaveItem, using a different
 * layout for the auto-save slot. A click reports the slot's index to UIFileController.SelectSave.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISaveSlot : MonoBehaviour, IPointerClickHandler
{
    public Text textPlaceDate;
    public Text textCorruption;
    public Text textGameType;

    public Image image;

    public int index;
    public bool autoSaveSlot;

    public void Init(SaveItem saveItem)
    {
        if (!autoSaveSlot)
        {
            textPlaceDate.text = saveItem.regionName + "(" + saveItem.date + ")";
            textCorruption.text = "Corruption - " + saveItem.corruption.ToString();

        }
        else
        {
            // The auto-save slot puts its date where manual slots show corruption.
            textPlaceDate.text = "AutoSave";
            textCorruption.text = saveItem.date;
            textGameType.text = string.Empty;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // SelectSave treats index -1 as the auto-save.
        UIFileController.Instance.SelectSave(index);
    }
}

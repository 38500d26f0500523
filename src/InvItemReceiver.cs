using UnityEngine;
using UnityEngine.EventSystems;

/*
 * Simple drag and drop system for UI elements. This script is for thhe InventorySlot objects that will recieve the UI element being dragged by the mouse.
 */
public class InvItemReceiver : MonoBehaviour, IDropHandler
{


    /// <summary>
    /// Dropping a character's equipped slot here unequips it. Drags from anything other than an
    /// InvCharSlot are ignored.
    /// </summary>
    public void OnDrop(PointerEventData data)
    {
        if(data.pointerDrag == null)
        {
            return;
        }

        InvCharSlot slot = data.pointerDrag.GetComponent<InvCharSlot>();

        if (slot == null)
        {
            return;
        }

        UIInvController.Instance.DeEquipItem(slot.charItem, slot.slotType);
    }
}

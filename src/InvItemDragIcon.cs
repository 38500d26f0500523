/*
 * Handles pointer input on one inventory item icon. A click shows the item in the shared info
 * panel. A drag creates a floating copy of the icon under UIInvController, and the copy follows
 * the pointer. Beginning a drag turns on highlighting in every active InvCharItem for the parent
 * InvItem's item, and ending the drag or destroying this icon turns it off and destroys the copy.
 * Consumables never get a copy; their image stops receiving raycasts instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/*
 * Controls the drag and drop for an individual Item UI element being dragged, and it's interaction with the InventorySlots.
 */
public class InvItemDragIcon : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public InvItem item;
    /// <summary>
    /// Floating copy created in OnBeginDrag. It stays null for consumables, which is why OnEndDrag
    /// and OnDestroy test it before destroying it.
    /// </summary>
    RectTransform rectDragIcon;


    public void OnPointerClick(PointerEventData eventData)
    {
        UIInvController.Instance.itemInfo.Init(item.item);
    }

    /*
     * dragIcon Instantiated.
     * Consumables are not dragged; their raycasts are disabled instead.
     * The character items are highlighted for the dragged item.
     */
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (item.item.itemType == ItemType.Consumable)
        {
            // With raycasts off, this image no longer catches pointer events, so they reach
            // whatever lies beneath it.
            GetComponent<Image>().raycastTarget = false;
            return;
        }

        GameObject _dragIcon = Instantiate(UIInvController.Instance.emptyDragIcon);

        _dragIcon.GetComponent<Image>().sprite = GetComponent<Image>().sprite;

        rectDragIcon = _dragIcon.GetComponent<RectTransform>();
        // Passing worldPositionStays false places the copy in the inventory root's own space. The
        // size is then copied so the copy matches the source image on screen.
        rectDragIcon.SetParent(UIInvController.Instance.rectTransform, false);
        rectDragIcon.sizeDelta = GetComponent<Image>().rectTransform.rect.size;

        InvCharItem[] chars = FindObjectsOfType<InvCharItem>();

        for (int i = 0; i < chars.Length; i++)
        {
            // Highlighting reads the parent's InvItem, so this icon has to sit directly under an
            // InvItem object.
            chars[i].HighLight(transform.parent.GetComponent<InvItem>().item, true);
        }
    }



    public void OnDrag(PointerEventData data)
    {
        // Consumables have no floating copy, so there is nothing to move.
        if (item.item.itemType == ItemType.Consumable)
        {
            return;
        }

        SetDraggedPosition(data);
    }


    private void SetDraggedPosition(PointerEventData eventData)
    {

        Vector3 globalMousePos;
        // Converts the screen point to a world point on the copy's plane using the press camera.
        // If the conversion fails, the copy keeps its last position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectDragIcon, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rectDragIcon.position = globalMousePos;
        }
    }

    /*
     * Removes the highlights and destroys the dragIcon GameObject.
     */
    public void OnEndDrag(PointerEventData eventData)
    {
        InvCharItem[] chars = FindObjectsOfType<InvCharItem>();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i].HighLight(transform.parent.GetComponent<InvItem>().item, false);
        }

        if (rectDragIcon)
        {
            Destroy(rectDragIcon.gameObject);
        }
    }


    /// <summary>
    /// Repeats the OnEndDrag cleanup so that highlights and the floating copy do not outlive this
    /// icon if it is destroyed mid-drag.
    /// </summary>
    void OnDestroy() {

        InvCharItem[] chars = FindObjectsOfType<InvCharItem>();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i].HighLight(transform.parent.GetComponent<InvItem>().item, false);
        }

        if (rectDragIcon)
        {
            Destroy(rectDragIcon.gameObject);
        }
    }
}

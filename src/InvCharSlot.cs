/*
 * One of a character's two equipment slots in the inventory screen. The first is the weapon slot.
 * The second holds magic for mages and a device for everyone else. The slot shows the equipped
 * item's name, opens the matching item list on click, and accepts dropped inventory items unless
 * it is locked. The second slot's item can also be dragged out as a floating icon. isLock is set
 * through InvCharItem.HighLight, and rectDragIcon holds the floating icon from OnBeginDrag until
 * OnEndDrag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InvCharSlot : MonoBehaviour, IDropHandler,IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public InvCharSlotType slotType;
    public InvCharItem charItem;
    /// <summary>
    /// While true, OnDrop ignores every drop; Lock and UnLock also gray out and restore the icon.
    /// </summary>
    public bool isLock;

    public Image icon;
    public Text slotName;
    
    /// <summary>
    /// Floating copy of the slot icon, created in OnBeginDrag and destroyed in OnEndDrag.
    /// </summary>
    RectTransform rectDragIcon;

    public void Lock()
    {
        icon.color = Color.gray;
        isLock = true;
    }

    public void UnLock()
    {
        icon.color = Color.white;
        isLock = false;
    }

    /// <summary>
    /// Reads the equipment from the owning InvCharItem's record on each call, so it must run after
    /// any change to that record, as OnDrop does.
    /// </summary>
    public void UpdateSlot()
    {
        S_Character s_Char = charItem.s_Character;
        S_Weapon w = s_Char.GetWeapon();
        S_Device d = s_Char.GetDevice();
        S_Magic m = s_Char.GetMagic();

        if (slotType == InvCharSlotType.Weapon)
        {
            if (w != null)
            {
                Weapon w_icon = ItemsContainer.Instance.GetWeapon(w.tag);
                slotName.text = w_icon.name;
            }
            else
            {
                slotName.text = string.Empty;
            }
        }
        else
        {
            // The second slot's text comes from magic for mages and from the device otherwise,
            // never from both.
            if (charItem.character.isMage)
            {
                if (m != null)
                {
                    Magic m_icon = ItemsContainer.Instance.GetMagic(m.tag);
                    slotName.text = m_icon.name;
                    slotName.color = charItem.magic_c;
                }
                else
                {
                    slotName.text = string.Empty;
                }
            }
            else
            {
                if (d != null)
                {
                    Device d_icon = ItemsContainer.Instance.GetDevice(d.tag);
                    slotName.text = d_icon.name;
                    slotName.color = charItem.device_c;
                }
                else
                {
                    slotName.text = string.Empty;
                }
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        S_Character s_Char = charItem.s_Character;
        S_Weapon w = s_Char.GetWeapon();
        S_Device d = s_Char.GetDevice();
        S_Magic m = s_Char.GetMagic();

        if (slotType == InvCharSlotType.Weapon)
        {
            // The item list is filtered to the slot's type and the character's class before the
            // equipped item's info is shown.
            UIInvController.Instance.UpdateItems(ItemType.Weapon, charItem.character.charClass);
            if (w != null)
            {
                Weapon w_icon = ItemsContainer.Instance.GetWeapon(w.tag);
                UIInvController.Instance.itemInfo.Init(w_icon);
            }
        }

        if (slotType == InvCharSlotType.DevMag)
        {
            ItemType type = charItem.character.isMage == false ? ItemType.Device : ItemType.Magic;
            UIInvController.Instance.UpdateItems(type, charItem.character.charClass);
            if (type == ItemType.Device && d != null)
            {
                Device d_icon = ItemsContainer.Instance.GetDevice(d.tag);
                UIInvController.Instance.itemInfo.Init(d_icon);
            }
            if (type == ItemType.Magic && m != null)
            {
                Magic m_icon = ItemsContainer.Instance.GetMagic(m.tag);
                UIInvController.Instance.itemInfo.Init(m_icon);
            }
        }
        // The selection is recorded after the list is refreshed, then the click sound plays.
        UIInvController.Instance.SelectChar(charItem, slotType);
        SoundController.Instance.PlayClip("Click", 1);
    }

    public void OnDrop(PointerEventData data)
    {
        // Drops are refused in this order: a locked slot, nothing being dragged, a drag that is
        // not an inventory item icon, then consumables, which no slot accepts.
        if (isLock)
        {
            return;
        }
        if (data.pointerDrag == null)
        {
            return;
        }

        InvItemDragIcon dragIcon = data.pointerDrag.GetComponent<InvItemDragIcon>();
        if (dragIcon == null)
        {
            return;
        }

        if (dragIcon.item.item.itemType == ItemType.Consumable)
        {
            return;
        }

        // The InvItem is looked up on the drag icon's parent object; the final false is passed
        // through unchanged.
        UIInvController.Instance.UpdateCharItem(charItem, slotType, data.pointerDrag.transform.parent.GetComponent<InvItem>(), false);
        UpdateSlot();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The weapon slot cannot be dragged out; it only plays a warning sound.
        if (slotType == InvCharSlotType.Weapon)
        {
            SoundController.Instance.PlayClip("Warning", 1.2f);
            return;
        }
        S_Character s_Char = charItem.s_Character;
        S_Device d = s_Char.GetDevice();
        S_Magic m = s_Char.GetMagic();
        // With nothing in the second slot no icon is created, and OnDrag and OnEndDrag detect this
        // through rectDragIcon.
        if (d == null && m == null)
        {
            return;
        }

        GameObject dragObj = Instantiate(UIInvController.Instance.emptyDragIcon);
        dragObj.GetComponent<Image>().sprite = icon.sprite;
        rectDragIcon = dragObj.GetComponent<RectTransform>();
        // The icon copies the slot's own on-screen size, and parenting with worldPositionStays
        // false keeps its local layout values under the controller's rect.
        rectDragIcon.sizeDelta = GetComponent<Image>().rectTransform.rect.size;
        rectDragIcon.SetParent(UIInvController.Instance.rectTransform, false);
    }

    public void OnDrag(PointerEventData data)
    {
        // The weapon slot never creates a drag icon, nor does an empty second slot, so there is
        // nothing to move. Unity's == null is also true for the icon of an earlier drag.
        if (slotType == InvCharSlotType.Weapon || rectDragIcon == null)
        {
            return;
        }
        SetDraggedPosition(data);
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        Vector3 globalMousePos;
        // Converts the screen pointer into a world point on the icon rect's plane, using the
        // camera that pressed; if that plane is missed the icon keeps its last position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectDragIcon, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rectDragIcon.position = globalMousePos;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Unity's bool conversion is false for a destroyed icon, so a repeated end-drag does
        // nothing.
        if (rectDragIcon)
        {
            Destroy(rectDragIcon.gameObject);
        }
    }
}

/*
 * One entry in the inventory list. It shows the item's icon, name and sell price, plus the count
 * for consumables, and it keeps both the saved record and the item definition. A click within half
 * a second of the previous one equips the item through SetItemToSlot, and a slower click shows its
 * info.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InvItem : MonoBehaviour
{
    public Image icon;
    public Text name;
    public Text level;
    public Image skillBar;
    public Text skillText;
    [HideInInspector]
    public ItemBase item;

    float lastTime;

    public S_Common sCommon;

    public Text sellText;

    public void Init(S_Common item)
    {
        sCommon = item;
        ItemBase item_ = ItemsContainer.Instance.GetItem(item.tag, item.type);
        icon.sprite = item_.icon;
        name.text = item_.name;
        sellText.text = item_.cost.ToString();

        if (item.type == ItemType.Consumable)
        {
            S_Consumable c_item = (S_Consumable)item;
            level.text = "Count:   " + c_item.count;
        }
        this.item = item_;
    }

    /// <summary>
    /// Only sets the name; icon, price and item keep their previous values.
    /// </summary>
    public void Init(Trash item)
    {
        name.text = item.name;
    }

    public void Click()
    {
        // Example: clicks at 10.0 s and 10.3 s differ by 0.3, so the second one equips. lastTime
        // starts at 0, so a first click after 0.5 s of play shows info.
        if (Time.time - lastTime > 0.5f)
        {
            UIInvController.Instance.itemInfo.Init(item);
            SoundController.Instance.PlayClip("Click", 1);
        }
        else
        {
            UIInvController.Instance.SetItemToSlot(this);
        }
        lastTime = Time.time;
    }

}

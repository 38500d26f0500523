using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item row on the trade screen, in the stock list or in the cart.
/// </summary>
public class TradeItemUI : MonoBehaviour
{
    public Image icon;
    public Text name;
    public Text costText;

    [HideInInspector]
    public ItemBase b_Item;

    public S_Common sItem;

    float lastTime;

    public void Init(S_Weapon item)
    {
        InitItem(item);
    }

    public void Init(S_Device item)
    {
        InitItem(item);
    }

    public void Init(S_Magic item)
    {
        InitItem(item);
    }

    /// <summary>
    /// Display data comes from the item definition found by tag and type, while sItem keeps the
    /// saved instance.
    /// </summary>
    void InitItem(S_Common item)
    {
        sItem = item;
        b_Item = ItemsContainer.Instance.GetItem(item.tag, item.type);
        icon.sprite = b_Item.icon;
        name.text = b_Item.name;
        costText.text = b_Item.cost.ToString();
    }

    /// <summary>
    /// As InvItem.Click: a single click shows the item's info, a second click within 0.5 s moves it
    /// into the cart, or out of it when it is already there.
    /// </summary>
    public void Click()
    {
        if (Time.time - lastTime > 0.5f)
        {
            UITradeItems.Instance.ShowInfo(b_Item);
            SoundController.Instance.PlayClip("Click", 1);
        }
        else if (sItem.inCart)
        {
            UITradeItems.Instance.SetItemOutCart(sItem);
        }
        else
        {
            UITradeItems.Instance.SetItemInCart(sItem);
        }
        lastTime = Time.time;
    }
}

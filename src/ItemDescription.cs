using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The market's item detail panel (SteamFastStore.DescriptionController), a look-alike of
/// SimpleInfo: name, icon, stars, actions, price and description of the entry tapped
/// (BuyItemFastStore.ButtonShow).
/// </summary>
public class ItemDescription : MonoBehaviour
{
    public Text itemName;
    public Image itemIcon;
    public Text itemPrice;
    public Text itemDescription;

    public List<Image> itemStarz;
    public List<Text> itemActions;

    public Sprite YesStar;
    public Sprite NoStar;

    /// <summary>
    /// Shows the panel. Star i is lit when i + 1 &lt;= stars; action texts beyond the item's
    /// actions are blank.
    /// </summary>
    public void SetItemInfo(BuyItemFastStore item)
    {
        gameObject.SetActive(true);

        itemName.text = item.NameText.text;
        itemIcon.sprite = item.Icon.sprite;
        itemPrice.text = item.TruePrice.ToString();
        itemDescription.text = LocModule.MakeItemDescription(item.InnerContainer);

        for (int i = 0; i < itemStarz.Count; i++)
        {
            itemStarz[i].sprite = i < item.Starz ? YesStar : NoStar;
        }

        List<HeroDataModel.Action> actions = item.InnerContainer.actions;
        for (int i = 0; i < itemActions.Count; i++)
        {
            itemActions[i].text = i < actions.Count ? actions[i].Name : string.Empty;
        }
    }
}

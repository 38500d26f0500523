/*
 * One row of the sell list. It shows an item's name, icon, stars and price, keeps whether the
 * player selected it, and reports into IM_App.Instance. InstalData prices the row once.
 * ChangeSelection toggles the row and asks IM_App to recount, and IM_App then calls
 * CheckBuffStatus on every row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class IM_Button : MonoBehaviour
{
    public int i_cost;
    public int i_token_cost;

    public Text i_name;
    public Text i_cost_text;
    public GameObject i_equipped;
    public bool isEquipped;

    public Button this_item;
    public Image this_i_image;

    public Object i_container;

    /// <summary>
    /// The quick info panel is filled before the equipped check, so an equipped row still shows its
    /// details while its selection stays unchanged.
    /// </summary>
    public void ChangeSelection()
    {
        if (i_container as Weapon != null)
        {
            IM_App.Instance.quickInfo.ConvertItemToInfo(i_container as Weapon);
        }
        else if (i_container as Device != null)
        {
            IM_App.Instance.quickInfo.ConvertItemToInfo(i_container as Device);
        }
        else if (i_container as Magic != null)
        {
            IM_App.Instance.quickInfo.ConvertItemToInfo(i_container as Magic);
        }

        if (i_equipped.activeSelf)
        {
            WorldManager.Instance.WorldMessageAny("Can't sell! It's used by a character.", MessageTypeWin.ERROR);
            return;
        }

        if (isSelected)
        {
            isSelected = false;
            this_i_image.color = tUnselected;
        } else
        {
            isSelected = true;
            this_i_image.color = tSelected;
        }

        IM_App.Instance.UpdateSelected();
    }
    private bool isSelected;

    public Color tSelected;
    public Color tUnselected;

    /// <summary>
    /// Only selected rows contribute, and IM_App zeroes its totals and buffer before it calls this
    /// on each row.
    /// </summary>
    public void CheckBuffStatus()
    {
        if (isSelected)
        {
            if (i_container != null)
            {
                IM_App.Instance.itemBuffer.Add(i_container);
                IM_App.Instance.total_cost = IM_App.Instance.total_cost + i_cost;
                IM_App.Instance.token_cost = IM_App.Instance.token_cost + i_token_cost;
            } else
            {
                Debug.LogError("No item in the IM Slot!");
            }
        }
        
    }

    public Image Icon;
    public List<Image> Starz;
    public Image CostType;
    public Sprite YesStar;
    public Sprite NoStar;

    public void InstalData(string iname, int cost, bool isCrafted, Sprite iIcon, int iStarz)
    {
        i_name.text = iname;
        if (Icon != null && iIcon != null)
        {
            Icon.sprite = iIcon;
        }
        // Stars are drawn only when at least five images are wired. All images go dark first, then
        // the first iStarz light up; for example, 3 lights images 0 to 2.
        if(Starz.Count>=5)
        {
            foreach(Image a in Starz)
            {
                a.sprite = NoStar;
            }
            for(int i=0;i<iStarz;i++)
            {
                Starz[i].sprite = YesStar;
            }
        }
        // Regular items cost 50 coins per star and crafted ones 2 tokens per star, so 3 stars
        // gives 150 coins or 6 tokens. The other currency is set to 0, so each row adds to only
        // one total.
        if (!isCrafted)
        {
            i_token_cost = 0;
            i_cost = 50 * cost;
            i_cost_text.text = i_cost.ToString();
            CostType.sprite = IM_App.Instance.coin_sale;
        } else
        {
            i_token_cost = 2 * cost;
            i_cost = 0;
            i_cost_text.text = i_token_cost.ToString();
            CostType.sprite = IM_App.Instance.token_sale;
        }
    }
}

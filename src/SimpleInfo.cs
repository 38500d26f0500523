/*
 * Fills an item info panel with a name, icon, star rating and action names. The three
 * ConvertItemToInfo overloads feed Weapon, Device and Magic fields into the same ShowInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SimpleInfo : MonoBehaviour
{
    public Text itemName;
    public Image itemIcon;

    public List<Image> itemStarz;
    public List<Text> itemActions;

    //Star controllers needed
    public Sprite YesStar;
    public Sprite NoStar;

    public void ShowInfo(string iName, Sprite iIcon, int iStarz, List<HeroDataModel.Action> iActions)
    {
        if (!this.gameObject.activeSelf) { this.gameObject.SetActive(true); }

        if (itemName != null) { itemName.text = iName; }

        if (itemIcon != null) { itemIcon.sprite = iIcon; }

        // Stars are only touched when at least five star images are assigned. All are reset to
        // NoStar, then the first iStarz get YesStar, so 3 gives three filled and two empty.
        if (itemStarz.Count >= 5)
        {
            //First, clear all stars.
            foreach (Image thisStar in itemStarz)
            {
                thisStar.sprite = NoStar;
            }

            //And make them fill they own!
            for (int i=0; i<iStarz; i++)
            {
                itemStarz[i].sprite = YesStar;
            }
        }

        // The same five-slot guard applies to action texts: every slot is blanked so labels from a
        // previously shown item don't linger, then names fill slots in list order.
        if (itemActions.Count >= 5)
        {
            //Clearem
            foreach (Text thisAction in itemActions)
            {
                thisAction.text = string.Empty;
            }

            //Loadem
            int actionsIndex = 0;
            foreach (HeroDataModel.Action act in iActions)
            {
                itemActions[actionsIndex].text = act.Name;
                actionsIndex++;
            }
        }

    }

    public void ConvertItemToInfo(Weapon anyObject)
    {
        ShowInfo(anyObject.name, anyObject.icon, anyObject.starz, anyObject.actions);
    }

    public void ConvertItemToInfo(Device anyObject)
    {
        ShowInfo(anyObject.name, anyObject.icon, anyObject.starz, anyObject.actions);
    }

    public void ConvertItemToInfo(Magic anyObject)
    {
        ShowInfo(anyObject.name, anyObject.icon, anyObject.starz, anyObject.actions);
    }
}

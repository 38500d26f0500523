/*
 * Shows a popup for one action: SetDesc activates the object and fills the name, generated
 * description and AP and EN costs, and CloseThis hides it again.
 */
using System;
using UnityEngine;

public class PersonalCharHinter : MonoBehaviour
{
    public UnityEngine.UI.Text h_name;

    public UnityEngine.UI.Text h_desc;

    public UnityEngine.UI.Text h_AP;

    public UnityEngine.UI.Text h_EN;

    public void CloseThis()
    {
        gameObject.SetActive(false);
    }

    public void SetDesc(HeroDataModel.Action show_this)
    {
        gameObject.SetActive(true);
        h_name.text = show_this.Name;
        h_desc.text = show_this.GetGenDescription();
        h_AP.text = show_this.AP_Cost.ToString();
        h_EN.text = show_this.EN_Cost.ToString();
    }
}

/*
 * Writes a description into the panel's text. ShowDescription first takes it from the sibling
 * BuffItem's buff, while ShowThisDescription uses the stored string.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescActivator : MonoBehaviour
{
    public AllInfoPanel descPanel;
    public string description;
    
    public void ShowDescription()
    {       
        description = this.gameObject.GetComponent<BuffItem>().buff_reff.buff.descritpion;
        descPanel.descInfo.text = description;
    }

    public void ShowThisDescription()
    {
        descPanel.descInfo.text = this.description;
    }
}

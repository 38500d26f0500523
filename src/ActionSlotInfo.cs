/*
 * Holds one hero action for a UI slot and shows that action's name and icon in whichever Text and
 * Image are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class ActionSlotInfo : MonoBehaviour {
    public Text ActionName;
    public Image ActionIcon;
    public HeroDataModel.Action innerAction;

    public void InstalAction(HeroDataModel.Action newAction)
    {
        innerAction = newAction;
        
        if(ActionName != null)
        {
            ActionName.text = innerAction.Name;
        }
        // The icon is replaced only when the action has one, so a slot keeps its previous sprite
        // otherwise.
        if(ActionIcon!= null && innerAction.icon!=null)
        {
            ActionIcon.sprite = innerAction.icon;
        }
    }
}

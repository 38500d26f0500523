/*
 * Forwards pointer clicks on this object to its InvItem, which decides between showing info and
 * equipping.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InvItemButton : MonoBehaviour, IPointerClickHandler
{
    public InvItem item;

    public void OnPointerClick(PointerEventData eventData)
    {
        item.Click();
    }
}

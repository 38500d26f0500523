/*
 * Plays a click sound and switches the inventory screen to this button's item type.
 */
using UnityEngine;

public class InvButtonSelectType : MonoBehaviour
{
    public ItemType itemType;

    public void Action()
    {
        SoundController.Instance.PlayClip("Click", 1);
        UIInvController.Instance.SelectType(itemType);
    }

}

/*
 * Sells the inventory item whose row contains this button. A consumable goes through UseConsumable
 * by tag, and any other item is removed from the inventory. The row is then hidden, the item's
 * cost goes through UpdateMoney, and a sale sound plays. An InvItem must exist on this object or a
 * parent.
 */
using UnityEngine;

public class QuickSeller : MonoBehaviour
{
    public void QuickSale()
    {
        Inventory inventory = ProfileData.Instance.currentSave.inventory;
        int coins = base.transform.GetComponentInParent<InvItem>().item.cost;
        S_Common sold = base.transform.GetComponentInParent<InvItem>().sCommon;
        if (sold.type == ItemType.Consumable)
        {
            inventory.UseConsumable(sold.tag);
        }
        else
        {
            ProfileData.Instance.GetInventory().RemoveItem(base.transform.GetComponentInParent<InvItem>().sCommon);
        }
        base.transform.GetComponentInParent<InvItem>().gameObject.SetActive(false);
        ProfileData.Instance.UpdateMoney(coins);
        SoundController.Instance.PlayClip("item_sold", 1f);
    }
}

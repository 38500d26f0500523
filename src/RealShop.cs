/*
 * Forwards a close request to PayManager's singleton to close the shop.
 */
using UnityEngine;

public class RealShop : MonoBehaviour
{
    public void CloseThis()
    {
        PayManager.Instance.CloseShop();
    }
}

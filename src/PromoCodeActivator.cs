/*
 * Toggles the promo code window: when no instance exists, it instantiates the prefab under the
 * world canvas and records it as PromoCodeManager.Instance; otherwise it destroys the current
 * window.
 */
using System;
using UnityEngine;

public class PromoCodeActivator : MonoBehaviour
{
    public PromoCodeManager pManager;

    public void ActivatePCM()
    {
        if (PromoCodeManager.Instance == null)
        {
            PromoCodeManager.Instance = UnityEngine.Object.Instantiate(pManager, WorldManager.Instance.AllPanesCanvas);
        }
        else
        {
            UnityEngine.Object.Destroy(PromoCodeManager.Instance.gameObject);
        }
    }
}

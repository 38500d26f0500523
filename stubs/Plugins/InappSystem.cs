// Stand-in for the game's billing wrapper (InappSystem) and the store service behind it.
using System;
using UnityEngine;

/// <summary>
/// Stand-in for the in-app billing wrapper (the "full game" product). There is no store here, so
/// the product is unpaid: not owned, every purchase fails, price "N/A". Only a test may set
/// productOwned (its own call), and then the product counts as owned and bought.
/// </summary>
public class InappSystem : MonoBehaviour
{
    public static InappSystem Instance;

    public bool productOwned;

    void Awake()
    {
        Instance = this;
    }

    public bool IsProductOwned()
    {
        return productOwned;
    }

    public void BuyProduct(Action<bool> onResult)
    {
        onResult(productOwned);
    }

    public string GetProductPrice()
    {
        return "N/A";
    }
}

/*
 * Sells the full game as a single in-app product. Start reads ownership from InappSystem into
 * SaveLoad.GameOwned and calls UpdatePrice to fill in the label and button. BuyThisItem asks
 * InappSystem to buy, and BuyCompleted receives the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class worlditem_game : MonoBehaviour
{

    public Text priceReplacer;
    public Button BuyItemButton;

    public void BuyThisItem()
    {
        Debug.Log("You tried to buy this game.");
        InappSystem.Instance.BuyProduct(BuyCompleted);
    }

    void BuyCompleted(bool result)
    {
        // On failure nothing changes and the button stays enabled. On success the game is marked
        // owned and saved.
        if (result)
        {
            SaveLoad.GameOwned = true;
            BuyItemButton.interactable = false;
            priceReplacer.text = "GOT!";
            SaveLoad.Instance.Save();
        }
    }

    void UpdatePrice()
    {
        if (SaveLoad.GameOwned)
        {
            priceReplacer.text = "GOT!";
            BuyItemButton.interactable = false;
        }
        else
        {
            priceReplacer.text = InappSystem.Instance.GetProductPrice();
            // When the store gives no price, N/A is shown.
            if (string.IsNullOrEmpty(priceReplacer.text))
            {
                priceReplacer.text = "N/A";
            }

            BuyItemButton.interactable = true;
        }


    }

    void Start()
    {
        SaveLoad.GameOwned = InappSystem.Instance.IsProductOwned();
        UpdatePrice();

    }


}

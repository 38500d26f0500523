/*
 * Offers to sell the currently selected inventory weapon, device or magic for coins or tokens.
 * SetQuickSell computes both prices as base cost times rank and shows the panel. Each sell method
 * pays through ShowMeTheMoney, overwrites the selected item from the generator's empty item and
 * blanks its name, saves, and rebuilds the matching equip list.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickSellPanel : MonoBehaviour
{
    public Text CostCoinText;

    public Text CostTokenText;

    public int CoinCost;

    public int TokenCost;

    public GameObject SoldPanel;

    public GameObject EquipButton;

    public GameObject isEquipped;

    public UnityEngine.UI.Button SellForTokens;

    public void SetQuickSell(int coin_cost, int token_cost, int rank)
    {
        // Example: coin 3, token 0 and rank 2 give 6 coins, raised to the 10 minimum, and 0
        // tokens, which disables the token button.
        CoinCost = coin_cost * rank;
        TokenCost = token_cost * rank;
        if (CoinCost < 10)
        {
            CoinCost = 10;
        }
        // Negative token products are also clamped to 0, which disables the token sale.
        if (TokenCost < 1)
        {
            SellForTokens.interactable = false;
            TokenCost = 0;
        }
        else
        {
            SellForTokens.interactable = true;
        }
        CostCoinText.text = CoinCost.ToString();
        CostTokenText.text = TokenCost.ToString();
        base.gameObject.SetActive(true);
        SoldPanel.SetActive(false);
        EquipButton.SetActive(true);
    }

    private void ShowMeTheMoney(bool forTokens)
    {
        if (forTokens)
        {
            GiveTokens();
        }
        else
        {
            GiveCoins();
        }
        // After paying, the sold marker replaces this panel and the equip button, and the money
        // display pops up with the updated totals.
        SoldPanel.SetActive(true);
        base.gameObject.SetActive(false);
        EquipButton.SetActive(false);
        QuickShowMoney.Instance.QuickShow();
    }

    private void GiveCoins()
    {
        SaveLoad.Instance.AddCoins(CoinCost);
    }

    private void GiveTokens()
    {
        SaveLoad.Instance.AddTokens(TokenCost);
    }

    public void SellInvWeapon(bool forTokens)
    {
        // The selected weapon is read before paying, and that same object is then overwritten and
        // renamed before the list is rebuilt.
        Weapon current_weapon = WeaponEquip.Instance.current_weapon;
        ShowMeTheMoney(forTokens);
        current_weapon.eClone(eGenerator.Instance.nullWeapon);
        current_weapon.name = string.Empty;
        SaveLoad.Instance.Save();
        WeaponEquip.Instance.MakeAList();
        WeaponEquip.Instance.UpdateAllSlots();
    }

    public void SellInvDevice(bool forTokens)
    {
        Device current_device = DeviceEquip.Instance.current_device;
        ShowMeTheMoney(forTokens);
        current_device.eClone(eGenerator.Instance.nullDevice);
        current_device.name = string.Empty;
        SaveLoad.Instance.Save();
        DeviceEquip.Instance.MakeAList();
        DeviceEquip.Instance.UpdateAllSlots();
    }

    public void SellInvMagic(bool forTokens)
    {
        Magic current_magic = MagicEquip.Instance.current_magic;
        ShowMeTheMoney(forTokens);
        current_magic.eClone(eGenerator.Instance.nullMagic);
        current_magic.name = string.Empty;
        SaveLoad.Instance.Save();
        MagicEquip.Instance.MakeAList();
        MagicEquip.Instance.UpdateAllSlots();
    }
}

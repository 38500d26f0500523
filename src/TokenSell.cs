/*
 * Runs a token purchase window. LoadTokenForm stores the price and reward, fills the texts, shows
 * the window, refreshes the token count and plays "open". If SaveLoad says the price can be paid,
 * the confirm button is enabled; otherwise it is disabled and buy_for_real_win appears.
 * TokenTransaction then takes the tokens and hands out the stored reward, while PayReal adds a
 * fixed token pack chosen by slot_for_real.
 */
using UnityEngine;
using UnityEngine.UI;

public class TokenSell : MonoBehaviour
{
    //TOKEN SELLING

    public GameObject buy_for_real_win;

    public Text what_to_buy_text;
    public string default_text;
    public string item_message;

    public int token_cost;

    public Text cost_text;
    public Text have_text;
    public Button confirm_purchase;
    public Animator win_controller;

    public int reward_id;
    public string reward;
    public int reward_count;

    public int slot_for_real;

    public void BuyOnlyTokens()
    {
        gameObject.SetActive(true);
        win_controller.Play("buy_only");
    }

    public void LoadTokenForm(int price, string the_message, int reward_idX, string rewardX, int r_amount)
    {
        token_cost = price;
        cost_text.text = price.ToString();
        reward = rewardX;
        reward_count = r_amount;
        reward_id = reward_idX;

        what_to_buy_text.text = default_text + " " + the_message;

        gameObject.SetActive(true);

        InfoUpdate();
        TokenUpdate(price);

        win_controller.Play("open");
    }

    public void InfoUpdate()
    {
        have_text.text = "x" + SaveLoad.Instance.GetTokens().ToString();
    }

    void TokenUpdate(int price)
    {
        if (SaveLoad.Instance.CanUseTokens(price))
        {
            confirm_purchase.interactable = true;

            buy_for_real_win.SetActive(false);
        }
        else
        {
            confirm_purchase.interactable = false;

            // Reset to 0 when tokens fall short, so PayReal adds nothing until a slot is chosen
            // through SetSlotForRealID.
            slot_for_real = 0;
            buy_for_real_win.SetActive(true);
        }
    }

    public void TokenTransaction()
    {
        SaveLoad.Instance.TakeTokens(token_cost);
        GiveReward();
    }

    /// <summary>
    /// Only reward_id 1 has an effect: it sets the stat named by reward to reward_count through
    /// SetStatByString; any other id just logs.
    /// </summary>
    public void GiveReward()
    {
        switch (reward_id)
        {
            case 1: 
                SaveLoad.Instance.SetStatByString(reward, reward_count);
                break;
            default:
                Debug.Log("NOTHING HAPPENED WHILE TRYING TO BUY SMTH FOR SP");
                break;
        }
    }

    /// <summary>
    /// Slots 1, 2 and 3 add 100, 500 and 1000 tokens; any other value logs and adds none. The count
    /// text is refreshed either way.
    /// </summary>
    public void PayReal()
    {
        if (slot_for_real == 1)
        {
            SaveLoad.Instance.AddTokens(100);
        } else if (slot_for_real == 2)
        {
            SaveLoad.Instance.AddTokens(500);
        } else if (slot_for_real == 3)
        {
            SaveLoad.Instance.AddTokens(1000);
        } else
        {
            Debug.Log("Something went wrong. No SP added to you, sorry.");
        }
        InfoUpdate();
    }

    public void SetSlotForRealID(int the_ID)
    {
        slot_for_real = the_ID;
        PayReal();
    }

    public void ToggleTokensForReal()
    {
        if (buy_for_real_win.activeSelf)
        {
            buy_for_real_win.SetActive(false);
        }
        else
        {
            buy_for_real_win.SetActive(true);
        }
    }

    public void CloseThis()
{
    gameObject.SetActive(false);
}
}

/*
 * Runs a confirmation popup that fires a crew character, removes its S-stones, or does both, and
 * pays out coins and tokens for it. InstalWindowToRoot is the entry point: it replaces any open
 * popup with a fresh copy under the given root and calls LoadThis, which stores the character,
 * sets the two flags and fills in the texts and icons. YesButton and NoButton either play an
 * Animator state or go straight to DoIt or CancelIt. DoIt applies the rewards, saves, refreshes
 * DeStoneFireManager and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
 



public class FireYesNoWin : MonoBehaviour
{
    public Character CharacterToAct;
    /// <summary>
    /// Set from the toFire argument. DeStoneChar is set on its own whenever the character's
    /// crLearned is above zero, whether or not it is being fired.
    /// </summary>
    bool FireChar;
    bool DeStoneChar;
    /// <summary>
    /// These are filled only as a side effect of CountGold and CountToken, so the reward for an
    /// action that was not chosen stays zero.
    /// </summary>
    int RewardCoins;
    int RewardTokens;

    public GameObject IconCoins;
    public GameObject IconTokens;

    public Text CoinCost;
    public Text TokenCost;
    public Text WindowText;

    public static FireYesNoWin Instance;

    /// <summary>
    /// Coins grow by 5 per rank and 4 per star: rank 3 with 2 stars gives 15 + 8 = 23.
    /// </summary>
    public static int CountCoinSellPrice(int rankX, int starsX)
    {
        int total = (rankX *5) + (starsX * 4);
        return total;
    }
    public static int CountTokenSellPrice(int crLearned)
    {
        return crLearned;
    }

    public void InstalWindowToRoot(Character xChar, Transform xRoot, bool toFire)
    {

        if (Instance != null)
            Destroy(Instance.gameObject);

        // Instantiate copies this component's object, so the static Instance points at the new
        // copy, and LoadThis runs on that copy, not on the source.
        Instance = Instantiate(this, xRoot);
        Instance.LoadThis(xChar, toFire);
    }


    void LoadThis(Character xChar, bool toFire)
    {


        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().Play("Show");

        }
      
        SetChar(xChar);



        if (xChar.pData.crLearned > 0)
        {
            DeStoneChar = true;
        }
        else
        {
            DeStoneChar = false;
        }


        FireChar = toFire;


        RewardTokens = 0;
        RewardCoins = 0;


        WindowText.text =  MakeWinText();

        // The cost calls must come before the icon checks below, because they are what set
        // RewardTokens and RewardCoins.
        if (DeStoneChar)
        {
            TokenCost.text = CountToken().ToString();
        }

        if (FireChar)
        {
            CoinCost.text = CountGold().ToString();
        }


        if (RewardCoins <= 0)
                IconCoins.SetActive(false);
        else
                IconCoins.SetActive(true);

        if (RewardTokens <= 0)
            IconTokens.SetActive(false);
        else
            IconTokens.SetActive(true);



    }



    public void DoIt()
    {

        if (DeStoneChar)
        {

            // When the character is also being fired, only the fire message is shown.
            if (FireChar == false)
            {

                WorldManager.Instance.WorldMessageAny(CharacterToAct.name +" converted his S-stones to " + RewardTokens + " ITC.", MessageTypeWin.GOOD);
            }

            //give tokens
            SaveLoad.Tokens += RewardTokens;
            CharacterToAct.pData.ClearStones();

        }
  
        if (FireChar)
        {

            WorldManager.Instance.WorldMessageAny(CharacterToAct.name +" is no longer in your crew.",MessageTypeWin.NEUTRAL);

            //give coins
            SaveLoad.Coins += RewardCoins;
            CharacterToAct.ClearCharacter();
        }
        { //save game
            SaveLoad.Instance.Save();
        }

        DeStoneFireManager.Instance.RefreshData();

        //quit panel
        Destroy(this.gameObject);

    }

    public void CancelIt()
    {
        Destroy(this.gameObject);
    }


    public void UloadThis()
    {
        if (GetComponent<Animator>() != null)
            GetComponent<Animator>().Play("Hide");
    }

    public void EventUnload()
    {
        Destroy(this.gameObject);
    }

    void SetChar(Character xChar)
    {
        if (xChar.pData == null)
        {
            Debug.LogError("No character data in char!");
            return; //no data, no use
        }
        CharacterToAct = xChar;

    }



    int CountGold()
    {
        //use char data for this
        int salePrice = CountCoinSellPrice( CharacterToAct.pData.rank, CharacterToAct.starz);

        RewardCoins = salePrice;
    
        return salePrice;
    }

    int CountToken()
    {
        //use char data for this
        int salePrice = CountTokenSellPrice(CharacterToAct.pData.crLearned);

        RewardTokens = salePrice;
        return salePrice;
    }


    public string MakeWinText()
    {

        // This text stays only if neither flag is set.
        string txt = "?????";

        if (FireChar && DeStoneChar)
        {
            txt = "This character has some S-stones installed. DeStone this character and fire him?";
        }
        else if (FireChar && DeStoneChar == false)
        {
            txt = "Fire this character?";
        }    
        else if (FireChar == false && DeStoneChar)
        {
            txt = "DeStone this character?";
        }

        return txt;
    }

    public void YesButton()
    {
        // Without an Animator the action runs immediately; with one, this method only plays the
        // Yes state.
        if (GetComponent<Animator>() != null)
            GetComponent<Animator>().Play("Yes");
        else
            DoIt();
    }

    public void NoButton()
    {
        if (GetComponent<Animator>() != null)
            GetComponent<Animator>().Play("No");
        else
            CancelIt();
    }


}

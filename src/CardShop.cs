/*
 * Runs the pirate card shop. Each frame, Update enables the coin purchase only when the player has
 * enough coins and a free character slot, and it refreshes the shop page. BuyForCoins charges the
 * price, then CreateChar rolls one to three stars and generates a character from a random base.
 * CreateChar also fills the card with the stats, a class from the stat total and a generated
 * description. The player then hires the character, which adds it and saves, or declines it, which
 * destroys it and refunds half the price.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CardShop : MonoBehaviour
{
	public Text buy_coins_t;
	public Text buy_sp_t;
	public Button buy_sp_b;
	public Button buy_coins_b;
    public Button buy_free_b;
    public Animator card_anim;
	public Character[] cloneBase;
	public Character LastMadeChar;
	public Text char_str;
	public Text char_per;
	public Text char_dex;
	public Text char_mnd;
	public Text char_lck;
	public Text char_cha;
    public Text char_tech;
    public Text char_wil;
    public Text tech_or_mag;
    public Image char_ico;
	public int price_coins = 1000;
	public int price_sp = 10;
	public Text c_class;
	public Text c_name;
	public GameObject[] Starz;
	public Image splasher;
	public Color32[] splashColors;
	public RinRinShop theShop;
	public GameObject freeWin;
	public Image show_stat;
	public Image show_element;
	public Transform previewPlace;
    public Text theStory;
    public Image MagOrTech;

	// Use this for initialization
	void Awake ()
	{
		buy_coins_t.text = price_coins.ToString ();
	}

	void Update()
	{
		int maxSlots = eMachine.Instance.charSlots_Player.Length;
		// Either too few coins or all player slots filled disables the coin button.
		if (SaveLoad.Instance.GetCoins () < price_coins || eMachine.Instance.CountCharacters() >= maxSlots) {
			buy_coins_b.interactable = false;
		} else
		{
			buy_coins_b.interactable = true;
		}
		// Unlike the coin button, the free and skill-point buttons are only switched off here when
		// the slots are full.
		if( eMachine.Instance.CountCharacters() >= maxSlots)
		{
			buy_free_b.interactable = false;
		}
		if( eMachine.Instance.CountCharacters() >= maxSlots)
		{
			buy_sp_b.interactable = false;
		}
		theShop.PageRefresh ();
	}
		

	int CountStars1()
	{
		// Range(0,100) gives 0 to 99, so this returns 0 seventy percent of the time, 1 twenty
		// percent and 2 ten percent. CreateChar adds one, so cards have one to three stars.
		int roll = Random.Range (0, 100);
		if (roll < 70) {
			return 0;
		} else if (roll < 90) {
			return 1;
		} else {
			return 2;
		}
	}

    string MakeDesc(int innerClass)
    {
        string toReturn = string.Empty;
        // Example for a female fire mage with DEX and class 2: "X wants to join our forces! She is
        // an average character with standard stats. She seems dexterous and her element is Fire. X
        // is a magic user."
        toReturn = LastMadeChar.name + " wants to join our forces! ";
		if (LastMadeChar.cGender == Gender.M) {
			toReturn+="He";
		}
		else
		{
			toReturn+="She";
		}
        switch (innerClass)
        {
            // Class values other than 1 to 4 fall through to the generic sentence.
            default:
                toReturn = toReturn + " is a character.";
                break;
            case 1:
                toReturn = toReturn + " is a newbie character with low stats.";
                break;
            case 2:
                toReturn = toReturn + " is an average character with standard stats.";
                break;
            case 3:
                toReturn = toReturn + " is a talented character with stats above average. Cool!";
                break;
            case 4:
                toReturn = toReturn + " is a genius character with high stats! Yay!";
                break;
        }
        if (LastMadeChar.cGender == Gender.M)
        {
            toReturn = toReturn + " He";
        }
        else
        {
            toReturn = toReturn + " She";
        }
        // Only the four listed stats add a phrase; any other stat leaves the pronoun directly
        // before the element clause.
        switch (LastMadeChar.cStat)
        {
            case theStat.STR:
                toReturn = toReturn + " looks strong";
                break;
            case theStat.DEX:
                toReturn = toReturn + " seems dexterous";
                break;
            case theStat.PER:
                toReturn = toReturn + " has sharp eyes";
                break;
            case theStat.MND:
                toReturn = toReturn + " is smart";
                break;
        }
        if (LastMadeChar.cGender == Gender.M)
        {
            toReturn = toReturn + " and his element is ";
        }
        else
        {
            toReturn = toReturn + " and her element is ";
        }
        switch (LastMadeChar.cElement)
        {
            case theElement.FIRE:
                toReturn+="Fire.";
                break;
            case theElement.ICE:
                toReturn += "Ice.";
                break;
            case theElement.ETHER:
                toReturn += "AEther.";
                break;
            case theElement.ELECTRO:
                toReturn += "Lightning.";
                break;
        }
        if (LastMadeChar.isMage)
        {
            toReturn = toReturn + " " + LastMadeChar.name + " is a magic user.";
        }
        else
        {
            toReturn = toReturn + " " + LastMadeChar.name + " can use devices.";
        }
        return toReturn;
    }

    public void DeclineChar()
    {
        Destroy(LastMadeChar);
		// Half the coin price comes back: 1000 gives a 500 refund, and integer division rounds odd
		// prices down.
		SaveLoad.Instance.AddCoins (price_coins / 2);
		card_anim.Play ("CardRefuse");
		theShop.PageRefresh ();
    }

	public void backOn()
	{
		theShop.backButton.interactable = true;
	}

	public void backOff()
	{
		theShop.backButton.interactable = false;
	}

    public void HireChar()
    {
	    string addedTag = LastMadeChar.charTag;
        // The character is added before saving, so the save includes it.
        eGenerator.Instance.InFlesh(LastMadeChar);
        SaveLoad.Instance.Save();
        theShop.descHelpText.text = "Okay! " + LastMadeChar.name + " is now hired.";
        card_anim.Play("CardHire");
        theShop.PageRefresh();
    }

	public void FreeDrawOpen()
	{
		freeWin.SetActive (true);
		theShop.descHelpText.text = "Let's surf the net! Maybe we'll find a noble warrior willing to join us? Although, we might come across a few viral videos on the way...";
	}

	public void CloseFreeDraw()
	{
		theShop.descHelpText.text = string.Empty;
		freeWin.SetActive (false);
	}

	public void DoFreeDraw()
	{
		freeWin.SetActive (false);
	}

	IEnumerator AdVideoOnComplete()
	{
		// Waits two seconds, then draws a character through CreateChar.
		yield return new WaitForSeconds (2.0f);
		CreateChar ();
	}

	public void HelpText()
	{
		theShop.descHelpText.text = "This is a pirate card that contains a random soldier character 1 to 3 stars.";
	}

	void CreateChar()
	{
		card_anim.Play ("PirateCardGot");
		int stars = CountStars1 ();
        // stars is 0 to 2, so the generator receives 1 to 3.
        LastMadeChar = eGenerator.Instance.GenNewChar(cloneBase[Random.Range(0,cloneBase.Length)], stars + 1);
        c_name.text = LastMadeChar.name;
		show_element.sprite = iconMaster.Instance.GetIconByElement (LastMadeChar.cElement);
		show_stat.sprite = iconMaster.Instance.GetIconByStat(LastMadeChar.cStat);
        int zvezdochki = 0;
        // Counting from 1, the first stars+1 star objects are shown and the rest hidden; with
        // stars at 1, two are shown.
        foreach (GameObject zvezda in Starz)
        {
            zvezdochki += 1;
            if (zvezdochki <= stars + 1)
            {
                zvezda.SetActive(true);
            }
            else
            {
                zvezda.SetActive(false);
            }
        }
        char_str.text =  LastMadeChar.strength.ToString();
        char_dex.text = LastMadeChar.dexterity.ToString();
        char_per.text = LastMadeChar.perception.ToString();
        char_mnd.text = LastMadeChar.mind.ToString();
        char_cha.text = LastMadeChar.charizma.ToString();
        char_lck.text = LastMadeChar.luck.ToString();
        char_tech.text = LastMadeChar.tech.ToString();
        char_wil.text = LastMadeChar.will.ToString();
        if (LastMadeChar.isMage)
        {
            tech_or_mag.text = "MAG:";
        } else {
            tech_or_mag.text = "TECH";
        }
		int myClass = 0;
		// The sum of all eight stats picks the class: up to 40 is 1, up to 60 is 2, up to 80 is 3,
		// and above that is 4. A total of 72 gives class 3, "COOL!".
		float statTotal = LastMadeChar.strength + LastMadeChar.dexterity + LastMadeChar.perception + LastMadeChar.mind + LastMadeChar.charizma + LastMadeChar.luck +
		            LastMadeChar.tech + LastMadeChar.will;
	    if (statTotal <= 40f) {
	        myClass = 1;
	    } else if (statTotal <= 60f) {
	        myClass = 2;
	    } else if (statTotal <= 80f) {
	        myClass = 3;
	    } else {
	        myClass = 4;
	    }
        c_class.text = CheckClass(myClass);
        // myClass is 1 to 4 here, so splashColors needs at least five entries; index 0 is not read
        // by this code.
        splasher.color = splashColors[myClass];
        char_ico.sprite = LastMadeChar.icon;
		theShop.descHelpText.text = MakeDesc (myClass);
        theStory.text = LastMadeChar.bio;
        MagOrTech.sprite = iconMaster.Instance.GetMagOrTech(LastMadeChar);
	}

    string CheckClass(int innerC)
    {
        switch (innerC)
        {
            case 1:
                return "MEDIOCRE";
            case 2:
                return "WILL DO";
            case 3:
                return "COOL!";
            case 4:
                return "AWESOME!";
        }
        return "Unknown";
    }

    public void BuyForCoins()
    {
		// There is no coin check here; Update disables the coin button when the coins fall short.
		SaveLoad.Instance.TakeCoins (price_coins);
        CreateChar();
    }


}

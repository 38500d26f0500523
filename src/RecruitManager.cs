/*
 * Runs the recruit screen. GetTheDeck copies a picked deck into TheRecruitDeck, hides that deck's
 * own object, shows the one picked before it and refreshes the odds, icons and prices. MakeADraw
 * checks the chosen currency, and CreateNewCharacter charges it, generates a candidate from the
 * deck and fills the panel. The candidate waits until CloseCharPanel either hires it through
 * eGenerator or refunds half the cost. The pending costs, the currency choice and
 * subjectOfDiscussion are fields shared between the draw and the close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecruitManager : MonoBehaviour
{
    //singelton!
    public static RecruitManager Instance;

    //MECHANICS

    public List<DeckCards> AllDecks = new List<DeckCards>();
    /// <summary>
    /// The working deck. SetCard fills it from the picked deck, and GetTheDeck empties its
    /// RareClones and CloneBase lists beforehand.
    /// </summary>
    public DeckCards TheRecruitDeck;

    /// <summary>
    /// The picked deck object, hidden while it is selected and shown again when another deck is
    /// picked.
    /// </summary>
    public DeckCards SelectedDeckReferance;
    public List<Image> CreatedIcons = new List<Image>();

    public Image NewCharIconPrefab;

    public Transform CommonDropRoot;
    public Text CommonDropChance;

    public Transform RareDropRoot;
    public Text RareDropChance;
    public Button BuyForCoins;
    public Button BuyForTokens;
    public Button BuyForAdvs;
    public Text InfoOnChances;
    public Text CostCoins;
    public Text CostTokens;


    /// <summary>
    /// Cost of the pending draw, set by MakeADraw. One of the two costs is always zero, and
    /// CloseCharPanel reuses both for its messages and the refund.
    /// </summary>
    int newCharCostCoins;
    int newCharCostTokens;

    bool UseTokens;

    //char panel
    public Animator NewCharWin;
    /// <summary>
    /// Non-null while a candidate is waiting: CreateNewCharacter returns early then, and
    /// CloseCharPanel clears it.
    /// </summary>
    Character subjectOfDiscussion;
    public Text shortStatInfo;
    public Text charName;
    public Image show_element;
    public Image show_stat;
    public Image char_ico;
    public Image MagOrTech;
    public Text c_class; 								// character class	janitor / recruit / operative / commander
    public Text descHelpText;

    public Character LastMadeChar; 						//Character Options.
    public GameObject LastMadeCharPreview;
    public Transform LastMadeCharRoot;
    /// <summary>
    /// CreateNewCharacter hides the first five entries and then shows as many as the star count, so
    /// the list needs at least five entries and at least as many as the highest star count.
    /// </summary>
    public List<GameObject> Starz = new List<GameObject>();

    /// <summary>
    /// Instance is assigned in Start, so calls made before this Start runs see null. AllDecks must
    /// hold at least one deck.
    /// </summary>
    void Start()
    {
        Instance = this;
        TheRecruitDeck.isCurrentDeck = true;
        AllDecks[0].InstalToMain();
    }

    /// <summary>
    /// useSP true pays in tokens and false pays in coins. This only checks that the player can
    /// afford the cost; the charge happens in CreateNewCharacter. Only a cost strictly above the
    /// balance is refused, so a cost of 100 with 100 coins goes through.
    /// </summary>
    public void MakeADraw(bool useSP)
    {
        //generate new char
        UseTokens = useSP;

        if (UseTokens)
        {
            newCharCostCoins = 0;
            newCharCostTokens = TheRecruitDeck.TokenCost;

            if (newCharCostTokens > SaveLoad.Tokens)
            {
                WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmNoITC, MessageTypeWin.ERROR);
                return;
            }
        }
        else
        {
            newCharCostCoins = TheRecruitDeck.CoinCost;
            newCharCostTokens = 0;
            if (newCharCostCoins > SaveLoad.Coins)
            {
                WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmNoCoins, MessageTypeWin.ERROR);
                return;
            }
        }

        CreateNewCharacter();
        return;
    }

    /// <summary>
    /// The null check skips icons whose objects were already destroyed elsewhere.
    /// </summary>
    void ClearIcons()
    {
        foreach (Image element in CreatedIcons)
        {
            if (element != null)
            {
                Destroy(element.gameObject);
            }

        }
        CreatedIcons.Clear();
    }

    /// <summary>
    /// The refund is half the cost, using integer division: a cost of 75 refunds 37 and a cost of 1
    /// refunds 0.
    /// </summary>
    public void CloseCharPanel(bool isHired)
    {
        int refundCoins = newCharCostCoins / 2;
        int refundTokens = newCharCostTokens / 2;
        string msgStr = LocModule.Lm.db.wmItWasFree;

        if (isHired)
        {

            if (UseTokens)
            {
                msgStr = newCharCostTokens + " " + LocModule.Lm.db.wmITCSpent;
            }
            else
            {
                msgStr = newCharCostCoins + " " + LocModule.Lm.db.wmCoinsSpent;
            }

            WorldManager.Instance.WorldMessageAny(LastMadeChar.name + " " + LocModule.Lm.db.wmIsNowHired + " " + msgStr, MessageTypeWin.GOOD);

            // Runs before LastMadeChar is destroyed further down, so eGenerator has to take what
            // it needs during this call.
            eGenerator.Instance.InFlesh(LastMadeChar);

            //Check achivki
            if (RecruitManager.CountCrewMembers() >= 5)
            {
                WorldManager.Instance.AddGlobalStrigger("recruited5");
            }

        }
        else
        {

            if (UseTokens)
            {
                msgStr = refundTokens + " " + LocModule.Lm.db.wmITCSpent;
            }
            else
            {
                msgStr = refundCoins + " " + LocModule.Lm.db.wmCoinsSpent;
            }

            WorldManager.Instance.WorldMessageAny(LastMadeChar.name + " " + LocModule.Lm.db.wmWontJoin + ", " + msgStr, MessageTypeWin.ERROR);
            // The refund is paid only on a decline. Both calls run, but the currency that was not
            // used has a cost of zero and so adds nothing.
            SaveLoad.Instance.AddCoins(refundCoins);
            SaveLoad.Instance.AddTokens(refundTokens);

        }

        NewCharWin.gameObject.SetActive(false);
        subjectOfDiscussion = null;
        Destroy(LastMadeChar);
        Destroy(LastMadeCharPreview);

        // Saves after either outcome, so the charge and any refund are stored together.
        SaveLoad.Instance.Save();
        return;
    }

    /// <summary>
    /// Only plays the "Fire" clip; the panel closes when CloseCharPanel(false) runs, as
    /// RecruitChoice.EventCloseCharPanelFire does.
    /// </summary>
    public void DeclineChar()
    {
        NewCharWin.Play("Fire");
        return;
    }

    /// <summary>
    /// Only plays the "Hire" clip; the hire itself happens in CloseCharPanel(true).
    /// </summary>
    public void HireChar()
    {
        NewCharWin.Play("Hire");
        return;
    }

    /// <summary>
    /// The guards run before the charge, so no currency is taken while a candidate is pending or
    /// the roster is full. Called directly, this charges whatever costs MakeADraw last set, which
    /// start at zero.
    /// </summary>
    public void CreateNewCharacter()
    {
        if (subjectOfDiscussion != null)
        {
            return;
        }

        if (eMachine.Instance.FindFreeCharacter() == null)
        {
            WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmRosterIsFull, MessageTypeWin.ERROR);
            return;
        }

        SaveLoad.Instance.TakeCoins(newCharCostCoins);
        SaveLoad.Instance.TakeTokens(newCharCostTokens);

        if (LastMadeChar != null)
        {
            Destroy(LastMadeChar);
        }

        // The deck picks the template and the star count, and GenNewChar builds the candidate from
        // both.
        Character charForGen = TheRecruitDeck.GetCharacterForGen();
        int stars = TheRecruitDeck.ReturnStars();
        LastMadeChar = eGenerator.Instance.GenNewChar(charForGen, stars);
        subjectOfDiscussion = LastMadeChar;

        charName.text = LastMadeChar.name;
        show_element.sprite = iconMaster.Instance.GetIconByElement(LastMadeChar.cElement);
        show_stat.sprite = iconMaster.Instance.GetIconByStat(LastMadeChar.cStat);

        // All five stars are hidden first so that a weaker draw does not keep stars lit from an
        // earlier one.
        for (int i = 0; i < 5; i++)
        {
            Starz[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < stars; i++)
        {
            Starz[i].gameObject.SetActive(true);
        }

        QuickCharInfo(LastMadeChar);

        if (LastMadeChar.isMage)
        {
            MagOrTech.sprite = iconMaster.Instance.stat_MAG;
        }
        else
        {
            MagOrTech.sprite = iconMaster.Instance.stat_TECH;
        }

        // The sum of eight stats sets the class tier: 40 or less gives 1, up to 60 gives 2, up to
        // 80 gives 3, above 80 gives 4. Example: a sum of 55 gives tier 2, and exactly 60 still
        // gives 2.
        int resClassNum = 0;
        float classCommingTest = LastMadeChar.strength + LastMadeChar.dexterity + LastMadeChar.perception + LastMadeChar.mind + LastMadeChar.charizma + LastMadeChar.luck + LastMadeChar.tech + LastMadeChar.will;

        if (classCommingTest <= 40f)
        {
            resClassNum = 1;
        }
        if (classCommingTest > 40f && classCommingTest <= 60f)
        {
            resClassNum = 2;
        }
        if (classCommingTest > 60f && classCommingTest <= 80f)
        {
            resClassNum = 3;
        }
        if (classCommingTest > 80f)
        {
            resClassNum = 4;
        }

        c_class.text = CheckClass(resClassNum);
        char_ico.sprite = LastMadeChar.icon;
        descHelpText.text = MakeRecruitText(resClassNum, LastMadeChar);

        if (LastMadeCharPreview != null)
        {
            Destroy(LastMadeCharPreview);
        }
        // The prefab must carry BattleHero, HeroController and Animator components; FaceScript is
        // optional. The Animator needs a state named "preview_" followed by the value of
        // preview_animation.
        LastMadeCharPreview = Instantiate(LastMadeChar.prefab, LastMadeCharRoot);
        LastMadeCharPreview.GetComponent<BattleHero>().SetHero(LastMadeChar);

        if (LastMadeCharPreview.GetComponent<FaceScript>() != null)
        {
            LastMadeCharPreview.GetComponent<FaceScript>().RandomFace();
        }

        NewCharWin.gameObject.SetActive(true);
        NewCharWin.Play("Show");
        LastMadeCharPreview.GetComponent<Animator>().Play("preview_" + LastMadeCharPreview.GetComponent<HeroController>().preview_animation);

    }

    /// <summary>
    /// Tiers 1 to 4 map to cPrice1 to cPrice4; any other value, 0 included, gets cPrice5.
    /// </summary>
    public static string CheckClass(int innerC)
    {
        string result = string.Empty;

        switch (innerC)
        {
            case 1:
                result = LocModule.Lm.db.cPrice1;
                break;
            case 2:
                result = LocModule.Lm.db.cPrice2;
                break;
            case 3:
                result = LocModule.Lm.db.cPrice3;
                break;
            case 4:
                result = LocModule.Lm.db.cPrice4;
                break;
            default:
                result = LocModule.Lm.db.cPrice5;
                break;
        }

        return result;
    }

    /// <summary>
    /// The order matters. The working lists and icons are emptied, the earlier pick is shown again
    /// and the new deck is copied in, and only after SelectedDeckReferance is set do CountChances
    /// and the rest run, since CountChances returns early while it is null.
    /// </summary>
    public void GetTheDeck(DeckCards xDeck)
    {
        TheRecruitDeck.RareClones.Clear();
        TheRecruitDeck.CloneBase.Clear();
        ClearIcons();

        if (SelectedDeckReferance != null)
        {
            SelectedDeckReferance.gameObject.SetActive(true);
        }

        TheRecruitDeck.SetCard(xDeck);

        xDeck.gameObject.SetActive(false);
        SelectedDeckReferance = xDeck;

        CountChances();
        ShowPakCharacters();
        ShowCosts();

    }

    /// <summary>
    /// Counts player slots whose name is not an empty string.
    /// </summary>
    public static int CountCrewMembers()
    {
        int result = 0;

        foreach (Character xChar in eMachine.Instance.charSlots_Player)
        {
            if (xChar.name != string.Empty)
            {
                result++;
            }
        }

        return result;
    }

    public void QuickCharInfo(Character xChar)
    {
        shortStatInfo.text = AllInOneText(xChar);
    }

    /// <summary>
    /// Builds one sentence from parts: name and join text, pronoun, class text, pronoun, stat text,
    /// his or her element text, element, then magic or tech user. The first pronoun is appended
    /// with no space. Class values outside 1 to 4 fall to rmCharDesc1, and a stat or element
    /// outside the listed cases adds nothing.
    /// </summary>
    public static string MakeRecruitText(int innerClass, Character xChar)
    {
        string result = string.Empty;

        result = xChar.name + " " + LocModule.Lm.db.rmWantToJoin;

        if (xChar.cGender == Gender.M)
        {
            result = result + LocModule.Lm.db.lHe;
        }
        else
        {
            result = result + LocModule.Lm.db.lShe;
        }

        switch (innerClass)
        {
            default:
                result = result + " " + LocModule.Lm.db.rmCharDesc1;
                break;
            case 1:
                result = result + " " + LocModule.Lm.db.rmCharDesc2;
                break;
            case 2:
                result = result + " " + LocModule.Lm.db.rmCharDesc3;
                break;
            case 3:
                result = result + " " + LocModule.Lm.db.rmCharDesc4;
                break;
            case 4:
                result = result + " " + LocModule.Lm.db.rmCharDesc5;
                break;
        }

        if (xChar.cGender == Gender.M)
        {
            result = result + " " + LocModule.Lm.db.lHe;
        }
        else
        {
            result = result + " " + LocModule.Lm.db.lShe;
        }

        switch (xChar.cStat)
        {
            case theStat.STR:
                result = result + " " + LocModule.Lm.db.rmStrChar;
                break;
            case theStat.DEX:
                result = result + " " + LocModule.Lm.db.rmDexChar;
                break;
            case theStat.PER:
                result = result + " " + LocModule.Lm.db.rmPerChar;
                break;
            case theStat.MND:
                result = result + " " + LocModule.Lm.db.rmMndChar;
                break;
        }

        if (xChar.cGender == Gender.M)
        {
            result = result + " " + LocModule.Lm.db.rmAndHisElementIs + " ";
        }
        else
        {
            result = result + " " + LocModule.Lm.db.rmAndHerElementIs + " ";
        }

        switch (xChar.cElement)
        {
            case theElement.FIRE:
                result = result + LocModule.Lm.db.eFire + ".";
                break;
            case theElement.ICE:
                result = result + LocModule.Lm.db.eIce2 + ".";
                break;
            case theElement.ETHER:
                result = result + LocModule.Lm.db.eEther + ".";
                break;
            case theElement.ELECTRO:
                result = result + LocModule.Lm.db.eElectro + ".";
                break;
        }

        if (xChar.isMage)
        {
            result = result + " " + xChar.name + " " + LocModule.Lm.db.rmIsAMagicUser + ".";
        }
        else
        {
            result = result + " " + xChar.name + " " + LocModule.Lm.db.rmIsATechUser + ".";
        }

        return result;
    }

    /// <summary>
    /// The single tech value goes under Magic for mages and under Tech otherwise, and the other
    /// line shows 0. Example: a mage with tech 12 shows Tech: 0 and Magic: 12. Luck is not listed.
    /// </summary>
    public static string AllInOneText(Character xChar)
    {
        string result = string.Empty;

        Character CH = xChar;

        float showMag = 0f;
        float showTech = 0f;

        if (xChar.isMage)
        {
            showMag = CH.tech;
        }
        else
        {
            showTech = CH.tech;
        }

        result = LocModule.Lm.db.Strength + ": " + xChar.strength + '\n'
        + LocModule.Lm.db.Dexterity + ": " + CH.dexterity + '\n'
        + LocModule.Lm.db.Perception + ": " + CH.perception + '\n'
        + LocModule.Lm.db.Mind + ": " + CH.mind + '\n'
        + LocModule.Lm.db.lTech + ": " + showTech + '\n'
        + LocModule.Lm.db.lMagic + ": " + showMag + '\n'
        + LocModule.Lm.db.Will + ": " + CH.will + '\n'
        + LocModule.Lm.db.Charisma + ": " + CH.charizma;

        return result;
    }

    /// <summary>
    /// A button is hidden when its cost is zero or less. The token text is written again at the end
    /// whatever the token cost is.
    /// </summary>
    private void ShowCosts()
    {
        if (TheRecruitDeck.CoinCost > 0)
        {
            CostCoins.text = TheRecruitDeck.CoinCost.ToString();
            BuyForCoins.gameObject.SetActive(true);
        }
        else
        {
            BuyForCoins.gameObject.SetActive(false);
        }

        if (TheRecruitDeck.TokenCost > 0)
        {
            CostTokens.text = TheRecruitDeck.TokenCost.ToString();
            BuyForTokens.gameObject.SetActive(true);
        }
        else
        {
            BuyForTokens.gameObject.SetActive(false);
        }

        CostTokens.text = TheRecruitDeck.TokenCost.ToString();
    }

    /// <summary>
    /// Each rare entry gets RareChance divided by the number of rare entries, and each common entry
    /// shares the remaining 100 minus RareChance. Example: RareChance 10, four rare and three
    /// common entries give 2.5% each for rare and 30% each for common. An empty list shows 0.
    /// </summary>
    public void CountChances() // count chances for common and rare card
    {
        if (SelectedDeckReferance == null)
        {
            return;
        }

        float rareChance = TheRecruitDeck.RareClones.Count == 0 ? 0 : ((float)TheRecruitDeck.RareChance / TheRecruitDeck.RareClones.Count);
        float commonChance = TheRecruitDeck.CloneBase.Count == 0 ? 0 : ((100f - TheRecruitDeck.RareChance) / TheRecruitDeck.CloneBase.Count);

        CommonDropChance.text = "(" + LocModule.Lm.db.lChance + ": " + commonChance + "%)";
        RareDropChance.text = "(" + LocModule.Lm.db.lChance + ": " + rareChance + "%)";

        InfoOnChances.text = LocModule.Lm.db.rmYouGetA + " " + TheRecruitDeck.FindMinStars() + LocModule.Lm.db.rmStarCharacterAndChanceTo + " " + TheRecruitDeck.FindMaxStars() + " " + LocModule.Lm.db.lstars + ".";
    }

    /// <summary>
    /// heroicIcon is used when it is set, otherwise icon. Every icon goes into CreatedIcons so that
    /// the next ClearIcons removes it.
    /// </summary>
    public void ShowPakCharacters()
    {
        ClearIcons();

        foreach (Character element in TheRecruitDeck.CloneBase)
        {
            Image newIcon = Instantiate(NewCharIconPrefab, CommonDropRoot);
            CreatedIcons.Add(newIcon);
            if (element.heroicIcon != null)
            {
                
                newIcon.sprite = element.heroicIcon;
            } else
            {

                newIcon.sprite = element.icon;
            }
        }

        foreach (Character element in TheRecruitDeck.RareClones)
        {
            Image newIcon = Instantiate(NewCharIconPrefab, RareDropRoot);
            CreatedIcons.Add(newIcon);
            if (element.heroicIcon != null)
            {
                newIcon.sprite = element.heroicIcon;
            }
            else
            {
                newIcon.sprite = element.icon;
            }
        }


    }
}

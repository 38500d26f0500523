using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// One bonus card of a colour deck. It can be offered while the current card count is in
/// [conditionMin, conditionMax).
/// </summary>
public class CardBonus
{
    public string uniqueName;
    public CardReply.Type cardType;
    public int conditionMin;
    public int conditionMax;
    public bool needArmy;
    public bool single;

    public CharacterParams changeParam;
    public float paramValue;

    public string uniqueParamName; //for setting unique prefs ForcastKills or FirstStrike e.g.

    //Checks if current bonus already used. Returns TRUE or FALSE
    public bool IsBeingUsed()
    {
        // Only single cards are tracked. The PlayerPrefs key is uniqueName, so it must differ
        // between cards. Any stored value counts as used, and -1 is the default when no key is
        // stored.
        if (single)
        {
            int used = PlayerPrefs.GetInt(uniqueName, -1);
            return used != -1;//Means used
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Also writes the flag for non-single cards, but IsBeingUsed ignores it for them.
    /// </summary>
    public void SetUsed()
    {
        PlayerPrefs.SetInt(uniqueName, 1);
    }
}

public class BonusCardsManager
{
    public CardBonus[] redCards;
    public CardBonus[] greenCards;
    public CardBonus[] blueCards;
    public CardBonus[] yelowCards;
    public CardBonus[] purpleCards;

    public List<List<CardBonus>> cardsInDec;//Каждый рис это сформированный Дек
    public List<CardBonus> allSelectedCards;//Все выбранные бонусные карты

    public CardBonus[] GetRedCards(bool haveArmy, int currentCards)
    {
        return GetCards(redCards, haveArmy, currentCards);
    }
    public CardBonus[] GetGreenCards(bool haveArmy, int currentCards)
    {
        return GetCards(greenCards, haveArmy, currentCards);
    }
    public CardBonus[] GetBlueCards(bool haveArmy, int currentCards)
    {
        return GetCards(blueCards, haveArmy, currentCards);
    }
    public CardBonus[] GetYelowCards(bool haveArmy, int currentCards)
    {
        return GetCards(yelowCards, haveArmy, currentCards);
    }
    public CardBonus[] GetPurpleCards(bool haveArmy, int currentCards)
    {
        return GetCards(purpleCards, haveArmy, currentCards);
    }
    /// <summary>
    /// Keeps unused cards with conditionMin &lt;= currentCards &lt; conditionMax, and army-only cards
    /// only when haveArmy. Example: min 2 and max 5 match counts 2, 3 and 4.
    /// </summary>
    public CardBonus[] GetCards(CardBonus[] cards, bool haveArmy, int currentCards)
    {
        return cards.Where(x => !x.IsBeingUsed() && (haveArmy || !x.needArmy) && x.conditionMin <= currentCards && currentCards < x.conditionMax).ToArray();
    }

    //Возращает сформированный Дек. Формирует 5 Deck: RGBYP
    //CardsClass: RGBYP
    public CardBonus[] GetCardsDec(bool haveArmy, int redCards, int greenCards, int blueCards, int yelowCards, int purplCards)
    {
        // One card per colour in RGBYP order. Each deck's position in cardsInDec is the decIndex
        // used by SelectCardFromDec.
        var dec = new List<CardBonus>();
        dec.Add(GetRandomCard(GetRedCards(haveArmy, redCards)));
        dec.Add(GetRandomCard(GetGreenCards(haveArmy, greenCards)));
        dec.Add(GetRandomCard(GetBlueCards(haveArmy, blueCards)));
        dec.Add(GetRandomCard(GetYelowCards(haveArmy, yelowCards)));
        dec.Add(GetRandomCard(GetPurpleCards(haveArmy, purplCards)));

        cardsInDec.Add(dec);
        return dec.ToArray();
        
    }

    public void SelectCardFromDec(CardBonus card, int decIndex)
    {
        // Removing a deck shifts every later deck's index down by one.
        cardsInDec.RemoveAt(decIndex);
        allSelectedCards.Add(card);
    }

    //Вытаскиет рандомную карту из заданного цвета
    private CardBonus GetRandomCard(CardBonus[] cards)
    {
        // The int overload of Random.Range excludes its max, so the index stays within
        // 0..Length-1. A colour with no card to offer gives null.
        if (cards.Length == 0)
            return null;
        int rndIndex = Random.Range(0, cards.Length);
        return cards[rndIndex];
    }

    #region Save and Load
    private void SaveDecs()
    {
        string aux = JsonUtility.ToJson(cardsInDec);
        PlayerPrefs.SetString("CardsInDec", aux);
    }

    private void LoadDecs()
    {
        string aux = PlayerPrefs.GetString("CardsInDec", string.Empty);
        cardsInDec = JsonUtility.FromJson<List<List<CardBonus>>>(aux);
    }

    private void SaveAllSelectedCards()
    {
        string aux = JsonUtility.ToJson(allSelectedCards);
        PlayerPrefs.SetString("AllSelectedCards", aux);
    }

    private void LoadAllSelectedCards()
    {
        string aux = PlayerPrefs.GetString("AllSelectedCards", string.Empty);
        allSelectedCards = JsonUtility.FromJson<List<CardBonus>>(aux);
    }
    #endregion
}

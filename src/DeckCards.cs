/*
 * A recruit deck card holding per-star chances, costs and the character pools that recruits come
 * from. GetCharacterForGen picks a character, ReturnStars rolls a star count from Chances, and
 * CountStars draws star icons from the same Chances. A card with isCurrentDeck set acts as the
 * shown deck and copies other cards through SetCard. InstalToMain passes a card to RecruitManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeckCards : MonoBehaviour {

    public bool isCurrentDeck;
    public Image DeckFront;
    public Image BG;
    public Text DeckName;
    public Sprite StarYes;
    public Sprite StarMaybe;
    public int CoinCost;
    public int TokenCost;
    public bool FreeDraw;

    public List<Image> Stars = new List<Image>();
    /// <summary>
    /// Each entry is the threshold for one more star. A 0 always grants the star, a negative value
    /// ends the roll, and any other value grants the star when the roll is below it.
    /// </summary>
    public List<int> Chances = new List<int>();
    public int RareChance = 5;

    public List<Character> CloneBase;
    public List<Character> RareClones;

    public void InstalToMain()
    {
        RecruitManager.Instance.GetTheDeck(this);
    }

    public Character GetCharacterForGen()
    {
        // The integer range gives 1 to 99. With RareChance 5, rolls 1 to 4 pick from RareClones,
        // which is 4 rolls in 99.
        int r = UnityEngine.Random.Range(1, 100);

        if(RareChance > r)
        {
            int randomR = UnityEngine.Random.Range(0, RareClones.Count);
            return RareClones[randomR];
        }

        int rand = UnityEngine.Random.Range(0, CloneBase.Count);
        return CloneBase[rand];
    }

    public int ReturnStars()
    {
        int star = 0;

        // One roll is shared by every star, and a failed star does not stop later ones. For
        // example, Chances {0,100,60,20,-1} with a roll of 45 grants stars 1, 2 and 3, fails star
        // 4, then stops at -1, giving 3.
        int randomValue = UnityEngine.Random.Range(1, 100);

        for(int i=0; i < Chances.Count; i++)
        {
            if(Chances[i] == 0)
            {
                star++;
                continue;
            }

            if (Chances[i] < 0)
            {
                return star;
            }

            if(randomValue < Chances[i])
            {
                star++;
            }
        }
        return star;
    }

    public int FindMinStars()
    {
        for (int i = 0; i < Chances.Count; i++)
        {
            // Returns the 1-based position of the first entry of 100 or more, or 0 if there is
            // none.
            if (Chances[i] >= 100)
            {
                return i+1;
            }
        }
        return 0;
    }

    public int FindMaxStars()
    {
        // Scans from index 4 down, so Chances needs at least five entries. Returns the 1-based
        // position of the last positive entry, or 0.
        for (int i = 4; i >= 0; i--)
        {
            if (Chances[i] > 0)
            {
                return i+1;
            }
        }
        return 0;
    }

    public void SetCard(DeckCards sample)
    {
        // Only the current-deck card accepts a copy, and any other card logs and returns.
        if(!isCurrentDeck)
        {
            Debug.LogError("This object is cannot be changed!..");
            return;
        }

        if(DeckFront != null)
            DeckFront.sprite = sample.DeckFront.sprite;

        if(BG != null)
            BG.color = sample.BG.color;

        // The values are copied one by one into this card's own list.
        this.Chances.Clear();
        for (int i=0; i < sample.Chances.Count; i++)
        {
            this.Chances.Add(sample.Chances[i]);
        }

        if(DeckName != null)
            DeckName.text = sample.DeckName.text;

        this.CoinCost = sample.CoinCost;
        this.TokenCost = sample.TokenCost;
        this.FreeDraw = sample.FreeDraw;

        // Star sprites are taken from the sample only when this card has none.
        if (StarYes == null)
            StarYes = sample.StarYes;

        if (StarMaybe == null)
            StarMaybe = sample.StarMaybe;

        // The stars are redrawn after the chances are copied.
        this.CountStars();

        CloneBase.Clear();
        foreach (Character clonebase in sample.CloneBase)
        {
            CloneBase.Add(clonebase);
        }
        
        RareClones.Clear();
        foreach (Character rareclone in sample.RareClones)
        {
            RareClones.Add(rareclone);
        }
    }

    // Use this for initialization
    void Start () {
        this.CountStars();
    }

    public void CountStars()
    {
        // Chances and Stars must be the same length. Otherwise the card logs and leaves the icons
        // as they are.
        if(Chances.Count != Stars.Count)
        {
            Debug.LogError("Stars count doesn't match!");
            return;
        }

        for(int i=0; i < Chances.Count; i++)
        {
            // 0 or 100 and above shows a full star, 2 to 99 a maybe star, and 1 or negative values
            // hide the icon.
            if (Chances[i] == 0)
            {
                Stars[i].gameObject.SetActive(true);
                Stars[i].sprite = StarYes;
            }
            else if(Chances[i] >= 100)
            {
                Stars[i].gameObject.SetActive(true);
                Stars[i].sprite = StarYes;
            }
            else if(Chances[i] > 1)
            {
                Stars[i].gameObject.SetActive(true);
                Stars[i].sprite = StarMaybe;
            }
            else
            {
                Stars[i].gameObject.SetActive(false);
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle HUD of one fighter slot: name, HP and EP bars, buff icons, stat pop-ups, the
/// highlight shown during the fighter's turn and the mark shown while the player has chosen it as
/// target. Disabling the component makes the slot unselectable (HeroPosition tests it).
/// </summary>
public class HeroHUD : MonoBehaviour
{
    /// <summary>
    /// The HUD of the fighter the player has chosen as target, if any.
    /// </summary>
    public static HeroHUD currentHeroHUD;

    public HeroPosition bindedHeroPosition;
    public HeroController hero;
    public BuffItems buffItems;
    public TextShower statMessage;

    public Text heroName;
    public Image hpBar;
    public Image epBar;
    public Text hpValue;
    public Text epValue;
    /// <summary>
    /// The last hit on the fighter: damage, healing or a miss.
    /// </summary>
    public Text hitText;
    public GameObject selectedHighlight;
    public GameObject targetMark;

    /// <summary>
    /// Binds the HUD to the fighter that now stands in its slot and shows it.
    /// </summary>
    public void SetHero(HeroController hc)
    {
        hero = hc;
        heroName.text = hc.hero.Hero.name;
        ShowSelectedHighlight(false);
        targetMark.SetActive(false);
        hitText.text = string.Empty;
        gameObject.SetActive(true);
        buffItems.SetBuffsIcon(hc.buffs);
    }

    void Update()
    {
        if (hero == null)
        {
            return;
        }
        BattleHero bh = hero.hero;
        hpBar.fillAmount = Mathf.Clamp01(bh.HP_Cur / bh.Hero.HPBase);
        epBar.fillAmount = Mathf.Clamp01(bh.EP_Cur / bh.Hero.EPBase);
        hpValue.text = "HP " + Mathf.CeilToInt(bh.HP_Cur) + "/" + bh.Hero.HPBase;
        epValue.text = "EP " + Mathf.FloorToInt(bh.EP_Cur) + "/" + bh.Hero.EPBase;
    }

    public void ShowHit(string text)
    {
        hitText.text = text;
    }

    /// <summary>
    /// The player tapped this fighter: during a player turn, and when the chosen action can target
    /// it, it becomes the target.
    /// </summary>
    public void SelectByPlayer()
    {
        BattleController battle = BattleController.Instance;
        if (battle.currentActiveHero == null || !battle.currentActiveHero.IsHero() || !hero.IsSelectable())
        {
            return;
        }
        if (currentHeroHUD != null)
        {
            currentHeroHUD.Disable();
        }
        currentHeroHUD = this;
        targetMark.SetActive(true);
        battle.currentSelectedTarget = hero;
        eMachine.Instance.RndTargetPicker();
    }

    /// <summary>
    /// Drops the current target choice made on this HUD.
    /// </summary>
    public void Disable()
    {
        targetMark.SetActive(false);
        if (currentHeroHUD == this)
        {
            currentHeroHUD = null;
        }
        if (BattleController.Instance.currentSelectedTarget == hero)
        {
            BattleController.Instance.currentSelectedTarget = null;
        }
    }

    public void HideHUD()
    {
        gameObject.SetActive(false);
    }

    public void ShowSelectedHighlight(bool on)
    {
        selectedHighlight.SetActive(on);
    }
}

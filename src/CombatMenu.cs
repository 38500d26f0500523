using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's battle controls: action categories (ActionContainers), the action pad (TheVPad),
/// the chosen action's description and costs, the "Do it", Defend and Auto buttons, the turn marks
/// of both teams and the raycast blocker that shuts the controls while an action plays.
/// </summary>
public class CombatMenu : MonoSingleton<CombatMenu>
{
    /// <summary>
    /// When on, player fighters choose their actions like enemies do.
    /// </summary>
    public static bool AutoBattle;

    public List<ActionContainer> ActionContainers = new List<ActionContainer>();
    public VPad TheVPad;
    public HeroDataModel.Action currentSelectedAction;

    public Text currentActionDescription;
    public Text needStats;
    public Text epCostInd;
    public Text apCostInd;
    public Text rnd_targ_textE;

    public GameObject raycastBlocker;
    /// <summary>
    /// One turn mark per slot, in slot order.
    /// </summary>
    public List<GameObject> playerMarks = new List<GameObject>();
    public List<GameObject> enemyMarks = new List<GameObject>();
    public CombatMenuTutorial menuTutorial;

    private System.Action defendCallback;
    private BattleItem currentItem;
    /// <summary>
    /// True while a player fighter waits for the player's choice (between Deactivate- and
    /// ActivateRaycastBlocker).
    /// </summary>
    private bool choosing;

    /// <summary>
    /// Shuts the controls and 3D taps while an action plays: the pad is emptied and the categories
    /// and the info button go off until the next player turn.
    /// </summary>
    public void ActivateRaycastBlocker()
    {
        choosing = false;
        ClearPad();
        foreach (ActionContainer container in ActionContainers)
        {
            container.button.interactable = false;
        }
        TheVPad.InfoDetailButton.interactable = false;
        raycastBlocker.SetActive(true);
        WorldManager.Block3dRaycasts = true;
    }

    /// <summary>
    /// Opens the controls and 3D taps for the player's choice, on an empty pad (the fighter opens
    /// one of its own categories). While a combat tutorial runs, a player turn then runs the
    /// tutorial step numbered like the turn (0 for the first).
    /// </summary>
    public void DeactivateRaycastBlocker()
    {
        choosing = true;
        ClearPad();
        TheVPad.InfoDetailButton.interactable = true;
        raycastBlocker.SetActive(false);
        WorldManager.Block3dRaycasts = false;
        HeroController hc = BattleController.Instance.currentActiveHero;
        if (hc.IsHero() && CombatTutorial.Inst != null)
        {
            CombatTutorial.Inst.CheckTutorStateNumber(BattleController.Instance.playerTurns++, hc.hud);
        }
    }

    private void ClearPad()
    {
        currentSelectedAction = null;
        TheVPad.SelectedButton = null;
        TheVPad.SetActionsFromSource(new List<HeroDataModel.Action>());
        TheVPad.Refresh();
    }

    public void SelectPlayerHero(int index)
    {
        SetMark(playerMarks, index, true);
    }

    public void DeselectPlayerHero(int index)
    {
        SetMark(playerMarks, index, false);
    }

    public void SelectEnemyHero(int index)
    {
        SetMark(enemyMarks, index, true);
    }

    public void DeselectEnemyHero(int index)
    {
        SetMark(enemyMarks, index, false);
    }

    private void SetMark(List<GameObject> marks, int index, bool on)
    {
        if (index >= 0 && index < marks.Count)
        {
            marks[index].SetActive(on);
        }
    }

    public void SetCurrentItem(BattleItem item)
    {
        currentItem = item;
    }

    /// <summary>
    /// What the Defend button does for the fighter whose turn it is (HeroController.InitActionsMenu).
    /// </summary>
    public void SetDefendCallback(System.Action callback)
    {
        defendCallback = callback;
    }

    /// <summary>
    /// Pad buttons call this after VPadButton.ClickOnAction picked their action.
    /// </summary>
    public void ActionSelected()
    {
        Notify(menuTutorial != null ? menuTutorial.onSelectAttack : null);
    }

    /// <summary>
    /// "Do it": the active fighter performs the chosen action. An item's action goes through the
    /// fighter's item (which uses it up).
    /// </summary>
    public void ApplyAction()
    {
        HeroController hc = BattleController.Instance.currentActiveHero;
        if (!choosing || currentSelectedAction == null || !hc.hero.IsActionAvailable(currentSelectedAction))
        {
            return;
        }
        SetCurrentItem(hc.itemContainer != null ? hc.itemContainer.items.Find(x => x.Item.Action == currentSelectedAction) : null);
        if (currentItem != null)
        {
            hc.SelectItemAction(hc.itemContainer.items.IndexOf(currentItem));
        }
        else
        {
            hc.SelectAnyAction(currentSelectedAction);
        }
        if (hc.attack != null)
        {
            choosing = false;
            TheVPad.HideVPad();
            Notify(menuTutorial != null ? menuTutorial.onApplyAction : null);
        }
    }

    public void Defend()
    {
        if (!choosing || defendCallback == null)
        {
            return;
        }
        choosing = false;
        defendCallback();
        TheVPad.HideVPad();
        Notify(menuTutorial != null ? menuTutorial.onDefendAction : null);
    }

    /// <summary>
    /// Switching Auto on while a player fighter waits lets it choose at once.
    /// </summary>
    public void SwitchAutoBattle()
    {
        AutoBattle = !AutoBattle;
        if (AutoBattle && choosing)
        {
            choosing = false;
            TheVPad.HideVPad();
            BattleController.Instance.currentActiveHero.SelectHeroRandomAction();
        }
    }

    private void Notify(System.Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
}

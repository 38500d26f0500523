/*
 * Runs a three-stage combat tutorial keyed by tutorialState (0, 1, 2, ending at 3), alternating
 * between Fungus flowchart blocks and restrictions on the combat menu. Each stage locks the
 * interface, points arrows at one control and registers a callback on combatMenuTutorial. When the
 * player uses that control, the callback unlocks the interface, clears itself, advances
 * tutorialState and stops the flowchart. CheckTutorStateNumber is the gate that only lets the
 * current stage run.
 */
using UnityEngine;
using Fungus;

public class CombatTutorial : MonoSingleton<CombatTutorial>
{
    public Flowchart flowchart;
    public CombatMenuTutorial combatMenuTutorial;
    public BattleController combatController;
    public int tutorialState;

    public void StartTutorialOne()
    {
        flowchart.ExecuteBlock("TutorBegin");
        combatMenuTutorial.InitCallbacks();
        combatMenuTutorial.onApplyAction = OnApplyAction;
    }

    public void StartTutorial()
    {
        combatMenuTutorial.EnableAllCombatInterafece(false);
    }

    public void CheckTutorState()
    {
        if (tutorialState == 0)
        {
            StartTutorialOne();
        }
        else if (tutorialState == 1)
        {
            StartTutorial2();
        }
        else if (tutorialState == 2)
        {
            StartTutorial3();
        }
    }

    /// <summary>
    /// A request for a stage other than the current one is ignored, e.g. stage 1 while
    /// tutorialState is still 0. The hud is stored before dispatching because stages 2 and 3 return
    /// early without one.
    /// </summary>
    public void CheckTutorStateNumber(int stateNumber, HeroHUD hud)
    {
        if (stateNumber == tutorialState)
        {
            combatMenuTutorial.hudToHighlight = hud;
            CheckTutorState();
        }
    }

    /// <summary>
    /// Order matters: ActivateWeaponAbility first disables every control and re-enables only the
    /// weapon, then HighlightWeaponAction enables its actions and registers OnSelectWeaponAttack.
    /// </summary>
    public void HighlightWeaponAbility()
    {
        combatMenuTutorial.HighlightWeapon();
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.ShowArrow(3);
        ActivateWeaponAbility();
        HighlightWeaponAction();
    }

    public void ActivateWeaponAbility()
    {
        combatMenuTutorial.EnableAllCombatInterafece(false);
        combatMenuTutorial.EnableWeapon(true);
    }

    public void HighlightWeaponAction()
    {
        combatMenuTutorial.EnableAllWeaponActions();
        combatMenuTutorial.onSelectAttack = OnSelectWeaponAttack;
    }

    public void ActivateEnemiesAndDoIt()
    {
        combatMenuTutorial.EnableAllCombatInterafece(false);
        combatMenuTutorial.EnableAllEnemyIcons(true);
        combatMenuTutorial.EnableDoItButton(true);
    }

    public void OnSelectWeapon()
    {
        HighlightWeaponAction();
        combatMenuTutorial.onSelectWeapon = null;
    }

    /// <summary>
    /// The callback clears itself first so a second attack selection does not rerun the
    /// SelectTarget block.
    /// </summary>
    public void OnSelectWeaponAttack()
    {
        combatMenuTutorial.onSelectAttack = null;
        combatMenuTutorial.HideHighlight();
        flowchart.ExecuteBlock("SelectTarget");
    }

    /// <summary>
    /// Stage one's menu lock ends here, but tutorialState only moves to 1 in EndTutorial.
    /// </summary>
    public void OnApplyAction()
    {
        combatMenuTutorial.EnableAllCombatInterafece(true);
        combatMenuTutorial.onApplyAction = null;
    }

    public void ShowIndicatorsArros()
    {
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.ShowArrow(1);
    }

    public void ShowActionsArrow()
    {
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.ShowArrow(2);
    }

    public void ShowDoItArrow()
    {
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.ShowArrow(3);
    }

    public void ShowDoItAndEnemyArrow()
    {
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.ShowArrow(3);
        combatMenuTutorial.ShowArrow(4);
    }

    /// <summary>
    /// Setting tutorialState to 1 makes the next CheckTutorState call run StartTutorial2.
    /// </summary>
    public void EndTutorial()
    {
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.EnableAllCombatInterafece(true);
        tutorialState = 1;
        flowchart.StopAllBlocks();
    }

    /// <summary>
    /// Without a stored hud this returns and leaves tutorialState at 1, so a later
    /// CheckTutorStateNumber call can retry the stage.
    /// </summary>
    public void StartTutorial2()
    {
        if (combatMenuTutorial.hudToHighlight == null)
        {
            return;
        }
        combatMenuTutorial.InitCallbacks();
        flowchart.ExecuteBlock("HpTutorial");
        ShowHPArrow();
    }

    public void ShowHPArrow()
    {
        combatMenuTutorial.EnableAllCombatInterafece(false);
        combatMenuTutorial.ShowHpHudArrow();
    }

    public void HighlightItems()
    {
        combatMenuTutorial.EnableItems(true);
        combatMenuTutorial.EnableItemsAction(0);
        combatMenuTutorial.HighlightItems();
        combatMenuTutorial.onSelectAttack = OnSelectItemsAction;
    }

    /// <summary>
    /// Chains the item step to the apply step: once an item action is picked, the Do It button is
    /// enabled and applying the action completes stage two.
    /// </summary>
    public void OnSelectItemsAction()
    {
        Debug.Log("OnSelectItemsAction");
        ShowDoItArrow();
        combatMenuTutorial.EnableDoItButton(true);
        combatMenuTutorial.onApplyAction = CompleteTutorial2;
        combatMenuTutorial.onSelectAttack = null;
    }

    public void CompleteTutorial2()
    {
        combatMenuTutorial.EnableAllCombatInterafece(true);
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.onApplyAction = null;
        tutorialState = 2;
        flowchart.StopAllBlocks();
    }

    public void StartTutorial3()
    {
        if (combatMenuTutorial.hudToHighlight == null)
        {
            return;
        }
        combatMenuTutorial.InitCallbacks();
        flowchart.ExecuteBlock("EpTutorial");
        ShowEPArrow();
    }

    /// <summary>
    /// CompleteTutorial3 is registered for apply here and for defend in HighlightDeffendButton, so
    /// whichever the player uses first finishes stage three.
    /// </summary>
    public void ShowEPArrow()
    {
        combatMenuTutorial.EnableAllCombatInterafece(false);
        combatMenuTutorial.onApplyAction = CompleteTutorial3;
        combatMenuTutorial.ShowEpHudArrow();
    }

    public void HighlightDeffendButton()
    {
        combatMenuTutorial.HighlightDeffendButton();
        combatMenuTutorial.onDefendAction = CompleteTutorial3;
    }

    /// <summary>
    /// Both onApplyAction and onDefendAction are cleared so the other path cannot complete the
    /// stage a second time. tutorialState 3 matches no branch in CheckTutorState, so later checks
    /// do nothing.
    /// </summary>
    public void CompleteTutorial3()
    {
        Debug.Log("CompleteTutorial3");
        combatMenuTutorial.EnableAllCombatInterafece(true);
        combatMenuTutorial.HideAllArrows();
        combatMenuTutorial.onApplyAction = null;
        combatMenuTutorial.HideHighlight();
        tutorialState = 3;
        flowchart.StopAllBlocks();
        combatMenuTutorial.onDefendAction = null;
    }
}

/*
 * One pad button that holds a hero action. SetAction and ClearAction show or hide it. ReadState
 * sets interactability and the animator AnimID (0 unavailable, 1 available, 2 selected) from
 * whether the action is available to BattleController's current active hero. ClickOnAction makes
 * this button the pad's selection, refreshes the pad and recomputes the battle targets.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using System;

public class VPadButton : MonoBehaviour {
    public Text ActionText;
    Button thisButton;
    public HeroDataModel.Action innerAction;
    public GameObject highlight;
    Animator anim;

    // Use this for initialization
    void Start () {
        // Needs a child named "Text" that carries an Image, because that Image becomes the
        // button's target graphic.
        thisButton = GetComponent<Button>();
        ActionText = GetComponentInChildren<Text>();
        thisButton.targetGraphic = transform.Find("Text").GetComponent<Image>();
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Joins the requirements with trailing spaces. For example, Strength 5 and Dexterity 3 give
    /// "STR(5) DEX(3) ".
    /// </summary>
    public string GetOneParam_iAction()
    {
        string output = string.Empty;
        foreach (ParamRequirements param in innerAction.paramRequirements)
        {
            output = output + GetParamName(param.paramName, param.paramValue) + " "; 
        }
        return output;
    }


    /// <summary>
    /// Parameters not listed here give an empty string, which GetOneParam_iAction still follows
    /// with a space.
    /// </summary>
    public string GetParamName(CharacterParams param, float val)
    {
        string returnString = string.Empty;

        switch (param)
        {
            case CharacterParams.Strength:
                returnString = "STR(" + val + ")";
                break;

            case CharacterParams.Dexterity:
                returnString = "DEX(" + val + ")";
                break;

            case CharacterParams.Mind:
                returnString = "MND(" + val + ")";
                break;

            case CharacterParams.Will:
                returnString = "WIL(" + val + ")";
                break;

            case CharacterParams.Perception:
                returnString = "PER(" + val + ")";
                break;

            case CharacterParams.Ep:
                returnString = "EP(" + val + ")";
                break;
        }
        return returnString;
    }

    public bool CheckActionRestrictions()
    {
        // An empty button always counts as unavailable.
        if (innerAction == null) return false;

        return innerAction.IsActionAvailable(MonoSingleton<BattleController>.Inst.currentActiveHero.hero);
    }

	public void ReadState () {

        if (CheckActionRestrictions())
        {
            thisButton.interactable = true;
            // The highlight state is chosen only for the button the pad currently holds as
            // selected.
            if (MonoSingleton<CombatMenu>.Inst.TheVPad.SelectedButton == this)
            {
                anim.SetInteger("AnimID", 2); //add hightlight
            }
            else
            {
                anim.SetInteger("AnimID", 1);
            }
        }
        else
        {
            thisButton.interactable = false;
            anim.SetInteger("AnimID", 0);
        }
	}
    /// <summary>
    /// Does nothing without an action. Otherwise it writes the label and state before activating
    /// the button.
    /// </summary>
    public void ReadAction()
    {
        if (innerAction == null) return;

        ActionText.text = innerAction.Name;
        ReadState();
        gameObject.SetActive(true);
    }
    
    public void SetAction(HeroDataModel.Action theAction)
    {
        if (theAction != null)
        {
            innerAction = theAction;
            ReadAction();
        }
        else ClearAction();
    }
    
    public void ClearAction()
    {
        gameObject.SetActive(false);
        innerAction = null;
    }

    /// <summary>
    /// The selection must be stored before Refresh, since Refresh reads it. The old target is reset
    /// before UpdateTargets recomputes targets for the new action's TargetsAvailable.
    /// </summary>
    public void ClickOnAction()
    {
        MonoSingleton<CombatMenu>.Inst.TheVPad.SelectedButton = this;
        MonoSingleton<CombatMenu>.Inst.currentSelectedAction = innerAction;
        MonoSingleton<CombatMenu>.Inst.TheVPad.Refresh();
        MonoSingleton<CombatMenu>.Inst.rnd_targ_textE.text = eMachine.Instance.rnd_target_text(innerAction.TargetsAvailable);
        BattleController.Instance.HideAllPositionsAndResetTarget();
        BattleController.Instance.UpdateTargets();
    }
}

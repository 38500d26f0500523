/*
 * Combat action pad that lays a hero's action list onto a fixed set of VPadButtons. LoadVPad only
 * stores the list, clears the selection and plays an animation; EventSwitch later fills the
 * buttons from that stored list. The selection is held both in SelectedButton and in
 * CombatMenu.currentSelectedAction. VPadButton clicks set both, and Refresh then fills
 * CombatMenu's description and cost fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class VPad : MonoBehaviour {

    public List<VPadButton> VPadButtons = new List<VPadButton>();
    public VPadButton SelectedButton;
    AbilityItem syncObject;
    public Button InfoDetailButton;
    public Button ApplyActionButton;
    Animator anim;
    public Animator ActionDescAnim;
    public Animator DoItAnim;
    public Text currenActionT;
    List<HeroDataModel.Action> theSource;
    public BattleController vBC;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Plays Switch when the pad is already marked Active and Show otherwise. The buttons are not
    /// filled here; that waits for EventSwitch.
    /// </summary>
    public void LoadVPad(List<HeroDataModel.Action> actionList)
    {
        SelectedButton = null;
        MonoSingleton<CombatMenu>.Inst.currentSelectedAction = null;
        DoItAnim.SetBool("HasAction", false);
        theSource = actionList;
        if (anim.GetBool("Active"))
            anim.Play("Switch");
        else
            anim.Play("Show");
    }
    
    /// <summary>
    /// Marks the pad Active so the next LoadVPad plays Switch, then fills the buttons and re-reads
    /// their availability.
    /// </summary>
    public void EventSwitch()
    {
        SelectedButton = null;
        MonoSingleton<CombatMenu>.Inst.currentSelectedAction = null;
        anim.SetBool("Active", true);
        SetActionsFromSource(theSource);
        foreach (VPadButton vpb in VPadButtons)
        {
            vpb.ReadState();
        }
    }

    public void HideVPad()
    {
        anim.SetBool("Active", false);
    }
    
    /// <summary>
    /// Updates all VPadButtons and Action window.
    /// </summary>
    public void Refresh()
    {
        foreach(VPadButton bb in VPadButtons)
        {
            bb.ReadState();
        }
        // With nothing selected, the apply button is disabled and the label reads NO ACTION.
        if (SelectedButton == null)
        {
            currenActionT.text = "NO ACTION";
            ApplyActionButton.interactable = false;
            DoItAnim.SetBool("HasAction", false);
            return;
        }
        ActionDescAnim.SetInteger("AnimID",1);
        {
            var _mmenu = MonoSingleton<CombatMenu>.Inst;
            // The description comes from CombatMenu's selected action and the costs from
            // SelectedButton, so both must refer to the same action, as ClickOnAction ensures.
            _mmenu.currentActionDescription.text = _mmenu.currentSelectedAction.GetGenDescription();
            _mmenu.needStats.text = SelectedButton.GetOneParam_iAction();
            _mmenu.epCostInd.text = SelectedButton.innerAction.EN_Cost.ToString();
            _mmenu.apCostInd.text = SelectedButton.innerAction.AP_Cost.ToString();

            currenActionT.text = "ACTION";
            ApplyActionButton.interactable = true;

            DoItAnim.SetBool("HasAction", true);
            DoItAnim.Play("SEL");
        }

    }

    /// <summary>
    /// Every button is cleared first, so slots left over from a longer list are hidden. For
    /// example, 6 buttons and 4 actions fill 4 and hide 2. With 7 actions the first 6 are filled,
    /// an error is logged and the seventh is dropped.
    /// </summary>
    public void SetActionsFromSource(List<HeroDataModel.Action> actionList)
    {
        foreach (VPadButton tb in VPadButtons )
        {
            tb.ClearAction();
        }
        int i = 0;
        foreach (HeroDataModel.Action heroAction in actionList)
        {
            if (i >= VPadButtons.Count)
            {
                Debug.LogError("There are more actions then the v-pad can handle!");
                return;
            }
            VPadButtons[i].SetAction(heroAction);
            i++;
        }
    }

    /// <summary>
    /// Keeps the item and plays Change if the pad is already active; otherwise it activates the pad
    /// and plays Show.
    /// </summary>
    public void InstalItemsToPad(AbilityItem newItem)
    {
        syncObject = newItem;
        int _i = 0;
        if (gameObject.activeSelf)
        {
            ChangePad();
        }
        else
        {
            gameObject.SetActive(true);
            ShowPad();
        }
        foreach (ActionItem actions in newItem.actionItems)
        {
            if (_i >= VPadButtons.Count)
                return;
        }

    }

    public void ShowPad()
    {
        anim.Play("Show");
    }

    public void ChangePad()
    {
        anim.Play("Change");
    }
}

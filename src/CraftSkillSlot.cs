/*
 * One skill slot on the weapon-crafting screen. It holds an action, shows the action's name, and
 * works out which resource the action uses and how much. SetSkill stores an action and sets the
 * cost through CountActionRes and then CountPrimeRes. Clear and ClearAndDisable reset the slot,
 * and Clear asks CraftWeapons to recount the screen's resource totals. A slot with isBaseAttack
 * set is tied to the current prefab's CraftInfo.baseAction when that is present: the slot shows it
 * greyed out, hides the remove button and does not open the skill book. OpenSkillBook records the
 * slot in CraftAddNewSkill.slotToPut, and ButtonSetSkill later fills that slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftSkillSlot : MonoBehaviour {

    /// <summary>
    /// Null marks an empty slot. CraftWeapons.CheckActions and ResetItems read and write this field
    /// directly.
    /// </summary>
    public HeroDataModel.Action innerAction;   
    public Text SkillName;
    public bool isBaseAttack;
    public Button thisSlot;
    public Button remBTN;

    /// <summary>
    /// The ID is an index into CraftWeapons.AllResCount. RefreshResData adds primeResourceCost *
    /// starsRate at that index, so a cost of zero adds nothing.
    /// </summary>
    public int primeResourceID;
    public int primeResourceCost;

    public bool showThis;

    public void ShowOrNot()
    {
    }

    public void CountActionRes(HeroDataModel.Action theAction)
    {
        // Base IDs are three apart, and CountPrimeRes adds at most 2, so different damage types
        // never share an ID. STR_BASED and unknown types both start at 0.
        int prime;

        switch (theAction.dmgType)
        {
            case DMG_TYPE.DEX_BASED:
                prime = 3;
                break;
            case DMG_TYPE.MAG_BASED:
                prime = 15;
                break;
            case DMG_TYPE.MND_BASED:
                prime = 9;
                break;
            case DMG_TYPE.PER_BASED:
                prime = 6;
                break;
            case DMG_TYPE.STR_BASED:
                prime = 0;
                break;
            case DMG_TYPE.TECH_BASED:
                prime = 12;
                break;
            default:
                prime = 0;
                break;
        }

        CountPrimeRes(prime, theAction);
    }

    void CountPrimeRes(int res_id, HeroDataModel.Action theAction)
    {
        int res_out = res_id;
        int cost_multi = 1;

        // Stars set an ID offset and a cost multiplier. One star gives +0 and x1, two give +0 and
        // x2, three give +1 and x1, four give +1 and x2, five give +2 and x1. Any other value
        // keeps the base ID and x1. For example, a MAG_BASED action with aStarz 4 gives ID 16 and
        // cost 5*2=10.
        switch (theAction.aStarz)
        {
            case 1:
                res_out = res_id;
                cost_multi = 1;
                break;
            case 2:
                res_out = res_id;
                cost_multi = 2;
                break;
            case 3:
                res_out = res_id + 1;
                cost_multi = 1;
                break;
            case 4:
                res_out = res_id + 1;
                cost_multi = 2;
                break;
            case 5:
                res_out = res_id + 2;
                cost_multi = 1;
                break;
        }

        primeResourceID = res_out;
        // The cost set here is always 5 or 10. It becomes zero only through Clear or through
        // OpenSkillBook on a locked base slot.
        primeResourceCost = 5 * cost_multi;
    }

    public void ShowInfo()
    {
        if (innerAction != null)
        {
            CraftWeapons.Instance.addSkillWin.TheLittleHelper.ShowTheAction(innerAction);
            // The shown cost is multiplied by the screen's starsRate, as in RefreshResData. For
            // example, a cost of 10 at 3 stars shows 30.
            if (primeResourceCost > 0)
                CraftWeapons.Instance.addSkillWin.theResReqs.text = "Resource usage: " + eMachine.Instance.trashItemNames[primeResourceID] + "(" + primeResourceCost * CraftWeapons.Instance.starsRate + ")";
            else
                CraftWeapons.Instance.addSkillWin.theResReqs.text = "FREE";
        }
        else
        {
            // An empty slot blanks the helper by passing six empty strings.
            CraftWeapons.Instance.addSkillWin.TheLittleHelper.ShowTheDesc(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
    }

    public void TurnOn()
    {
        thisSlot.interactable = true;

        // Clear resets a locked base slot to the prefab's built-in action and replaces whatever
        // was there.
        if(isBaseAttack && CraftWeapons.Instance.currentPref.GetComponent<CraftInfo>().baseAction != null)
        {
            Clear();
        }

        // Clear puts back the placeholder label on an empty slot, and Clear also recounts the
        // screen's totals.
        if(innerAction == null)
        {
            Clear();
        }
    }

    public void SetSkill(HeroDataModel.Action setAction)
    {
        this.gameObject.SetActive(true); 

        innerAction = setAction;
        SkillName.text = innerAction.Name;

        // SetSkill does not recount the screen's totals itself, so they include this cost only
        // after RefreshResData runs.
        CountActionRes(innerAction);

        if (remBTN != null)
        {
            // A built-in base action can't be removed, so its remove button is hidden.
            if (this.isBaseAttack && CraftWeapons.Instance.currentPref.GetComponent<CraftInfo>().baseAction!= null)
                remBTN.gameObject.SetActive(false);
            else
                remBTN.gameObject.SetActive(true);
        }
    }

    public void HideSlot()
    {
        this.gameObject.SetActive(false);
    }

    public void Clear()
    {
        remBTN.gameObject.SetActive(false);
        primeResourceCost = 0;
        primeResourceID = 0;

        if (!isBaseAttack)
        {
            this.SkillName.text = "(Tap here to set)";           
            innerAction = null;
        }
        else
        {
            // A locked base slot shows the built-in action in colorDisabled, and a free base slot
            // goes back to colorEnabled. Other slots keep their colour.
            if(CraftWeapons.Instance.currentPref.GetComponent<CraftInfo>().baseAction != null)
            {
                innerAction = CraftWeapons.Instance.currentPref.GetComponent<CraftInfo>().baseAction;
                SkillName.text = innerAction.Name;
                SkillName.color = CraftWeapons.Instance.colorDisabled;
            } else
            {
                SkillName.color = CraftWeapons.Instance.colorEnabled;
                SkillName.text = "(Tap here to set)";
                innerAction = null;
            }           
         
        }

        // Each Clear recounts all totals, so clearing several slots recounts once per slot.
        CraftWeapons.Instance.RefreshResData();
    }

    public void ClearAndDisable()
    {
        Clear();
        thisSlot.interactable = false;

        // A base slot that keeps a built-in action keeps its name instead of the stars hint.
        if (innerAction != null)
            return;

        SkillName.text = "(Increase [STARS] to get more slots)";
    }

    public void OpenSkillBook()
    {
        this.ShowInfo();
        // A locked base slot only shows its info. Its cost is zeroed so that RefreshResData
        // charges nothing for the built-in action.
        if (isBaseAttack && CraftWeapons.Instance.currentPref.GetComponent<CraftInfo>().baseAction != null)
        {
            primeResourceCost = 0;
            return;
        }
        CraftWeapons.Instance.addSkillWin.gameObject.SetActive(true);
        // The static slotToPut tells the book which slot gets the pick. The highlighter then moves
        // to this slot's height.
        CraftAddNewSkill.slotToPut = this;
        CraftWeapons.Instance.showHighlighter.transform.position = new Vector2(CraftWeapons.Instance.showHighlighter.transform.position.x, CraftAddNewSkill.slotToPut.gameObject.transform.position.y);
                    
        CraftWeapons.Instance.addSkillWin.OpenBook();
    }

    public void ButtonSetSkill()
    {
        // This is called on a book entry, whose innerAction is the candidate. That action goes
        // into the slot registered by OpenSkillBook, and then the entry's info is shown.
        if(innerAction!= null)
        {
            CraftAddNewSkill.slotToPut.SetSkill(innerAction);
            ShowInfo();
        }
    }

}

/*
 * Shows or hides a map icon based on global triggers and the progress of a linked sector, which
 * refreshes the icon through UpdateSector.
 */
using UnityEngine;

public class Grind_Icon : MonoBehaviour
{
    public GrindSector ConditionChecker;
    
    public int progressCondition;
    public string sTriggerCheck;
    public string sTriggerHide;
    /// <summary>
    /// A set hide trigger that is active overrides everything. With no linked sector the icon
    /// shows. Otherwise the sector must be open with at least progressCondition completed events,
    /// and a set check trigger must be active too. Example: progressCondition 3 with 2 completed
    /// events keeps the icon hidden.
    /// </summary>
    public bool CheckConditions()
    {
        // First the hide
        if (sTriggerHide != string.Empty)
        {
            if(WorldManager.Instance.CheckGlobalStrigger(sTriggerHide)) return false;
        }
        
        
        if (ConditionChecker != null)
        {
            if (ConditionChecker.nowOpened)
            {
                if (ConditionChecker.completedEvents >= progressCondition)
                {
                    // Now the check
                    if (sTriggerCheck != string.Empty)
                    {
                        if (WorldManager.Instance.CheckGlobalStrigger(sTriggerCheck)) return true;
                        else return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true; // So its not attached
        }
    }

    /// <summary>
    /// Hides the icon, or shows it again once its conditions hold.
    /// </summary>
    public void IconUpdate()
    {
        gameObject.SetActive(CheckConditions());
    }

    void Start()
    {
        IconUpdate();
        if (ConditionChecker != null)
        {
            // Registers with the sector so its UpdateSector refreshes this icon; a later icon
            // linked to the same sector replaces this one.
            ConditionChecker.AttachedEvent = this;
        }
    }
}

/*
 * Decides whether an event may fire by checking global trigger strings and numeric values through
 * WorldManager.Instance. Exclusions are checked before requirements, and the first failing check
 * returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class eConditions : MonoBehaviour
{
    public int event_chance = 30;

    public List<string> YesStriggers = new List<string>();
    public List<string> NoStriggers = new List<string>();
    public List<sNum> YesSnums = new List<sNum>();
    public List<sNum> NoSnums = new List<sNum>();

    /// <summary>
    /// Returns false if any No trigger or No number check is true, or if any Yes trigger or Yes
    /// number check is false; with all four lists empty it returns true.
    /// </summary>
    public bool CheckThisEvent()
    {
        foreach (string stX in NoStriggers)
        {
            if(WorldManager.Instance.CheckGlobalStrigger(stX) == true)
            {
                return false;
            }
        }

        foreach (sNum sN in NoSnums)
        {
            if (WorldManager.Instance.CheckGlobalSnum(sN.sNumID, sN.sNumAmount) == true)
            {
                return false;
            }
        }

        foreach (string stX in YesStriggers)
        {
            if (WorldManager.Instance.CheckGlobalStrigger(stX) == false)
            {
                return false;
            }
        }

        foreach (sNum sN in YesSnums)
        {
            if (WorldManager.Instance.CheckGlobalSnum(sN.sNumID, sN.sNumAmount) == false)
            {
                return false;
            }
        }

        return true;
    }
}

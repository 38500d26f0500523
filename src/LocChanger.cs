/*
 * Switches the game language in three localization systems at once: the I2 LocalizationManager, a
 * Fungus Localization component and the LocModule list. It then stores the chosen language on
 * SaveLoad.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Fungus;
using I2.Loc;

public class LocChanger : MonoBehaviour {

    public Fungus.Localization theLoc;
    public LocModule theModule;
    public List<LocModule> modulePrefabs = new List<LocModule>();

    public void ChangeFungus(string xChange)
    {
        theLoc.activeLanguage = xChange;
        theLoc.SetActiveLanguage(xChange,true);
    }
    
    public void ChangeLocModule(string xChange)
    {
        // Picks the first module whose languageName matches; if none matches it falls back to
        // modulePrefabs[0], so the list must not be empty.
        foreach(LocModule modela in modulePrefabs)
        {
            if (modela.db.languageName == xChange)
            {
                LocModule.Lm = modela;
                Debug.Log("Loc module applied: " + xChange);
                return;
            }
        }

        LocModule.Lm = modulePrefabs[0]; //default
        Debug.Log("Responding loc module not found for:" + xChange);
    }

    public void ChangeI2Loc(string xChange)
    {
        // An unknown language leaves I2 on its current language, but ChangeAllLoc still applies it
        // to Fungus and the module list and saves it.
        if (LocalizationManager.HasLanguage(xChange, true, true, true))
        {
            LocalizationManager.CurrentLanguage = xChange;
            Debug.Log("Switched to " + xChange);
        }
        else
        {
            Debug.Log("Lang NOT switched "+ xChange);
        }

    }

    public void ChangeAllLoc(string newLoc)
    {
        ChangeI2Loc(newLoc);
        ChangeFungus(newLoc);
        ChangeLocModule(newLoc);
        
        SaveLoad.Instance.gameLanguage = newLoc;
    }

}

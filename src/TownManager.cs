using Fungus;
using UnityEngine;

/// <summary>
/// The town: its flowchart and dialog for town conversations, its events and whether the town
/// reacts to the player (RinTownBase.GuiSelectionAvailabe). On start the automatic events that
/// pass their conditions and chance fire, and the first player event available becomes
/// townAction.currentAction.
/// </summary>
public class TownManager : MonoBehaviour
{
    public enum PlayerGender
    {
        MALE,
        FEMALE
    }

    public Flowchart flowchart;
    public SayDialog sayDialog;
    public TownAction townAction = new TownAction();

    /// <summary>
    /// The gender the player chose (SaveLoad.charGender).
    /// </summary>
    public PlayerGender playerGender
    {
        get
        {
            return SaveLoad.charGender == Gender.F ? PlayerGender.FEMALE : PlayerGender.MALE;
        }
    }

    void Start()
    {
        townAction.currentAction = null;
        foreach (CityAction action in townAction.cityActions)
        {
            if (action.forceDeactivated)
            {
                continue;
            }
            action.ActivateAcionOnStart();
            if (townAction.currentAction == null && action.IsActionAvailable())
            {
                townAction.currentAction = action;
            }
        }
    }

    /// <summary>
    /// A pop-up window is open: the town ignores the player until IntEnabler.
    /// </summary>
    public void IntDisabler()
    {
        RinTownBase.GuiSelectionAvailabe = false;
    }

    public void IntEnabler()
    {
        RinTownBase.GuiSelectionAvailabe = true;
    }
}

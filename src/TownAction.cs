using System.Collections.Generic;

/// <summary>
/// The town's events (TownManager.townAction): every CityAction of the town and the one the player
/// can start now (currentAction, whose conversation RinTownBase.R_EventDLG plays).
/// </summary>
[System.Serializable]
public class TownAction
{
    public List<CityAction> cityActions = new List<CityAction>();
    public CityAction currentAction;
}

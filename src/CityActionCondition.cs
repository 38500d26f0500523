/// <summary>
/// One rule of a town event (CityAction.conditionList), read like CheckerVar but on the live story
/// state: conditionType Bool tests the story flag `name` (set or not, WorldManager.sTriggers
/// through CheckGlobalStrigger) against targetBool; Int tests the counter `name`
/// (GetGlobalSnum, missing = 0) against targetInt. Bool allows Equality and NonEquality; Int also
/// Greater and Less (counter 7, Greater, target 5 passes). Anything else fails.
/// </summary>
[System.Serializable]
public class CityActionCondition
{
    public string name;
    public ConditionType conditionType = ConditionType.Bool;
    public CheckerOperator checkerOperator;

    public bool targetBool = true;
    public int targetInt;

    public bool CheckCondition()
    {
        if (conditionType == ConditionType.Bool)
        {
            bool isSet = WorldManager.Instance.CheckGlobalStrigger(name);
            if (checkerOperator == CheckerOperator.Equality)
            {
                return isSet == targetBool;
            }
            if (checkerOperator == CheckerOperator.NonEquality)
            {
                return isSet != targetBool;
            }
        }
        else if (conditionType == ConditionType.Int)
        {
            int counter = WorldManager.Instance.GetGlobalSnum(name);
            switch (checkerOperator)
            {
                case CheckerOperator.Equality:
                    return counter == targetInt;
                case CheckerOperator.NonEquality:
                    return counter != targetInt;
                case CheckerOperator.Greater:
                    return counter > targetInt;
                case CheckerOperator.Less:
                    return counter < targetInt;
            }
        }
        return false;
    }
}

/*
 * Typed global variables and checks against them. Variable keeps four value fields, and typeV
 * selects which one is meaningful. S_GlobalVars copies the GlobalVariables asset into a save and
 * later writes the saved values back by name. CheckerVar compares one named variable in the live
 * asset against a target with an operator and returns false on any miss.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class S_GlobalVars
{
    public List<Variable> listVars = new List<Variable>();

    /// <summary>
    /// Discards the previous snapshot and stores copies of every current variable, so later changes
    /// to the asset do not alter this save.
    /// </summary>
    public void SaveVars()
    {
        for (int i = 0; i < listVars.Count; i++)
        {
            listVars[i] = null;
        }

        listVars.Clear();

        Variable[] currentVars = ProfileData.Instance.globalVars.vars.vars;
        for (int i = 0; i < currentVars.Length; i++)
        {
            listVars.Add(new Variable(currentVars[i]));
        }
    }

    /// <summary>
    /// Matches by name. A saved variable missing from the asset is skipped after GetVar logs an
    /// error, and asset variables absent from the save keep their current values.
    /// </summary>
    public void LoadVars()
    {
        Variable serVar = null;
        Variable curVar = null;

        GlobalVariables.Vars curVars = ProfileData.Instance.globalVars.vars;
        
        for (int i = 0; i < listVars.Count; i++)
        {
            serVar = listVars[i];
            curVar = curVars.GetVar(serVar.name);
            
            if (curVar != null)
            {
                curVar.SetValue(serVar);
            }
        }
    }
}

//--------------------------------------------------//
[System.Serializable]
public class Variable
{
    public string name;
    public int typeV;//var type, 0-bool, 1-int, 2-float, 3-string

    //value
    public bool vBool;
    public int vInt;
    public float vFloat;
    public string vString;

    public Variable() { }

    public Variable(Variable v)
    {
        name = v.name;
        typeV = v.typeV;

        vBool = v.vBool;
        vInt = v.vInt;
        vFloat = v.vFloat;
        vString = v.vString;
    }

    /// <summary>
    /// Any typeV outside 0–3 maps to NotNull.
    /// </summary>
    public ConditionType GetVarType()
    {
        if (typeV == 0) { return ConditionType.Bool; } else if (typeV == 1) { return ConditionType.Int; } else if (typeV == 2) { return ConditionType.Float; }
        else if (typeV == 3) { return ConditionType.String; }

        return ConditionType.NotNull;
    }

    /// <summary>
    /// Copies only the field chosen by the source's typeV, not this variable's own; typeV itself
    /// never changes. Example: a source with typeV 1 and vInt 7 sets vInt to 7 here even if this
    /// variable has typeV 0. A source typeV outside 0–3 changes nothing.
    /// </summary>
    public void SetValue(Variable v)
    {
        if (v.typeV == 0) { vBool = v.vBool; return; }
        if(v.typeV == 1) { vInt = v.vInt; return; }
        if(v.typeV == 2) { vFloat = v.vFloat; return; }
        if(v.typeV == 3) { vString = v.vString; return; }
    }

    /// <summary>
    /// The boxed type must match exactly. An int 5 passed to a float variable (typeV 2), or a null,
    /// is logged and rejected, not converted, and the old value stays.
    /// </summary>
    public void SetValue(object value)
    {
        // At most one of the four blocks runs, since typeV is compared with distinct constants and
        // not changed inside; a typeV outside 0–3 ignores the value without logging.
        if(typeV == 0)
        {
            if(value is bool)
            {
                vBool = (bool)value;
            }
            else
            {
                Debug.LogError("Value type[" + (value == null ? "null" : value.GetType().Name) + "] != var type[" + GetVarType() + "][" + name + "]");
            }
        }

        if(typeV == 1)
        {
            if (value is int)
            {
                vInt = (int)value;
            }
            else
            {
                Debug.LogError("Value type[" + (value == null ? "null" : value.GetType().Name) + "] != var type[" + GetVarType() + "][" + name + "]");
            }
        }

        if(typeV == 2)
        {
            if (value is float)
            {
                vFloat = (float)value;
            }
            else
            {
                Debug.LogError("Value type[" + (value == null ? "null" : value.GetType().Name) + "] != var type[" + GetVarType() + "][" + name + "]");
            }
        }

        if(typeV == 3)
        {
            if (value is string)
            {
                vString = (string)value;
            }
            else
            {
                Debug.LogError("Value type[" + (value == null ? "null" : value.GetType().Name) + "] != var type[" + GetVarType() + "][" + name + "]");
            }
        }
    }

    /// <summary>
    /// Resets all four value fields regardless of typeV; the string becomes empty, not null.
    /// </summary>
    public void SetDefault()
    {
        vBool = false;
        vInt = 0;
        vFloat = 0.0f;
        vString = string.Empty;
    }
}
//-------------------------------------------------//
[System.Serializable]
public class CheckerVar
{
    public string name;//var name
    public int indexVar;//not use
    public int typeV;//not use
    public CheckerOperator checkerOperator;//operator

    public bool targetBool;
    public int targetInt;
    public float targetFloat;
    public string targetString;

    /// <summary>
    /// Reads the live GlobalVariables asset, not a save. Example: an int variable holding 5 checked
    /// with Greater against 3 returns true. Any operator other than those listed for a type logs
    /// "Operator not found" and returns false.
    /// </summary>
    public bool Check()
    {
        Variable v = ProfileData.Instance.globalVars.vars.GetVar(name);
        
        if(v == null)
        {
            Debug.LogError("Variable not found - " + name);
        }
        else
        {
            // Booleans support only Equality and NonEquality.
            if(v.typeV == 0)
            {
                if(checkerOperator == CheckerOperator.Equality)
                {
                    if(targetBool == v.vBool)
                    {
                        return true;
                    }
                }
                else if(checkerOperator == CheckerOperator.NonEquality)
                {
                    if(targetBool != v.vBool)
                    {
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("Operator not found");
                }
            }
            else if(v.typeV == 1)
            {
                if (checkerOperator == CheckerOperator.Equality)
                {
                    if (targetInt == v.vInt)
                    {
                        return true;
                    }
                }
                else if (checkerOperator == CheckerOperator.NonEquality)
                {
                    if (targetInt != v.vInt)
                    {
                        return true;
                    }
                }
                else if(checkerOperator == CheckerOperator.Greater)
                {
                    if(v.vInt > targetInt)
                    {
                        return true;
                    }
                }
                else if(checkerOperator == CheckerOperator.Less)
                {
                    if(v.vInt < targetInt)
                    {
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("Operator not found");
                }
            }
            else if(v.typeV == 2)
            {
                // Equality and NonEquality compare floats exactly, so a target matches only the
                // identical float value.
                if (checkerOperator == CheckerOperator.Equality)
                {
                    if (targetFloat == v.vFloat)
                    {
                        return true;
                    }
                }
                else if (checkerOperator == CheckerOperator.NonEquality)
                {
                    if (targetFloat != v.vFloat)
                    {
                        return true;
                    }
                }
                else if(checkerOperator == CheckerOperator.Greater)
                {
                    if(v.vFloat > targetFloat)
                    {
                        return true;
                    }
                }
                else if(checkerOperator == CheckerOperator.Less)
                {
                    if(v.vFloat < targetFloat)
                    {
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("Operator not found");
                }
            }
            else if(v.typeV == 3)
            {
                // Strings support only Equality and NonEquality, compared by value; a null
                // targetString does not equal the empty string SetDefault leaves.
                if (checkerOperator == CheckerOperator.Equality)
                {
                    if (targetString == v.vString)
                    {
                        return true;
                    }
                }
                else if (checkerOperator == CheckerOperator.NonEquality)
                {
                    if (targetString != v.vString)
                    {
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("Operator not found");
                }
            }
        }
        
        // Reached for a missing variable, an unsupported operator, a typeV outside 0–3 or a
        // comparison that fails.
        return false;
    }

}

/*
 * ScriptableObject asset holding the game's global variables. Vars.GetVar looks one up by name,
 * and SetDefault, also reachable from the inspector context menu, resets the values of every
 * entry.
 */
using UnityEngine;

public class GlobalVariables : ScriptableObject{

    /// <summary>
    /// ProfileData.CheckProfile reads this when no save file exists, to decide whether to reset all
    /// values.
    /// </summary>
    public bool resetVars;
    public Vars vars = new Vars();

    [ContextMenu("SetDefault")]
    public void SetDefault(){
        // Only the values are reset; each variable's name and typeV stay.
        foreach (Variable var in vars.vars){
            var.SetDefault();
        }
    }

    [System.Serializable]
    public class Vars{
        public Variable[] vars = new Variable[0];
        /// <summary>
        /// Linear scan by exact name; the first match wins, otherwise an error is logged and null
        /// returned.
        /// </summary>
        public Variable GetVar(string name){
            for ( int i = 0; i < vars.Length; i++ ){
                if (vars[i].name == name){
                    return vars[i];
                }
            }

            Debug.LogError("Global var not found[" + name + "]");
            return null;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character's own skill set (Character.skill): its battle actions. Character.UpdateSkills
/// refills the list from the element's skills as the relation grows; in battle it becomes the
/// BattleSkill's action group.
/// </summary>
public class Skill : ScriptableObject
{
    public List<HeroDataModel.Action> actions = new List<HeroDataModel.Action>();
}

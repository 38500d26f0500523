using UnityEngine;

/// <summary>
/// Added to a fighter by HeroController.CreateSkill; holds the fighter's Skill asset.
/// </summary>
public class BattleSkill : MonoBehaviour
{
    public Skill skill;
}

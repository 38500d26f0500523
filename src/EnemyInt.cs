using UnityEngine;

/// <summary>
/// Holds the battle weapon and skills; Start and Update do nothing.
/// </summary>
public class EnemyInt : MonoBehaviour
{

    public BattleWeapon e_weapon;
    public BattleSkill e_skills;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

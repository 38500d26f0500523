using UnityEngine;

/// <summary>
/// Sits on a weapon prefab; HeroController.CreateWeapon fills in the Weapon asset it was made from.
/// </summary>
public class BattleWeapon : MonoBehaviour
{
    public Weapon weapon;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts and clears battles. Lives on the always-active GameObject "BattleManager" (GrindZone finds
/// it by name); the battle itself runs in battleController, which is active only during a battle.
/// </summary>
public class BattleManager : MonoSingleton<BattleManager>
{
    public BattleController battleController;
    /// <summary>
    /// Effects spawned during the battle (e.g. WalkController's dust), removed with the battle.
    /// </summary>
    public List<GameObject> CreatedEffects = new List<GameObject>();
    /// <summary>
    /// The stage prefab of the next battle; grind sectors set their own.
    /// </summary>
    public GameObject locationPrefab;
    private GameObject createdLocation;

    /// <summary>
    /// Fights the encounter's fighters with the player's current team.
    /// </summary>
    public void CreateEventBattle(HeroesContainer container)
    {
        ClearBattleData();
        battleController.gameObject.SetActive(true);
        if (locationPrefab != null)
        {
            createdLocation = Instantiate(locationPrefab, battleController.transform);
        }
        List<Character> enemies = new List<Character>();
        foreach (HeroContainer hero in container.heroes)
        {
            enemies.Add(hero.character);
        }
        battleController.StartBattle(RinTeamManager.Instance.inTeam, enemies);
    }

    /// <summary>
    /// Removes what the last battle left: effects, stage and fighters. Safe when no battle ran.
    /// </summary>
    public void ClearBattleData()
    {
        foreach (GameObject effect in CreatedEffects)
        {
            if (effect != null)
            {
                Destroy(effect);
            }
        }
        CreatedEffects.Clear();
        if (createdLocation != null)
        {
            Destroy(createdLocation);
        }
        if (battleController != null)
        {
            battleController.ClearBattle();
        }
    }
}

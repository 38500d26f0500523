/*
 * Shows and hides a full-screen transition object and starts battles or scene loads from it.
 * StartLoading blocks 3D raycasts, shows the object and plays "splash". LoadCurrentWhatever passes
 * control to WorldManager, and EndLoading hides the object again. MakeABattle hides the object,
 * then starts a battle.
 */
using UnityEngine;

public class BattleTransition : MonoBehaviour {

    public GrindZone gZone;
    public BattleManager battler;
    private Animator anim;
    public HeroesContainer battle_after_load;
    
    
    public void MakeABattle()
    {
        this.gameObject.SetActive(false);

        // A stored battle_after_load takes precedence over the grind zone's current event.
        if (battle_after_load == null) {
            battler.CreateEventBattle(gZone.currentEvent);
        } else {
            battler.CreateEventBattle(battle_after_load);
        }

    }

    public void MakeEventBattle()
    {
        // Falls back to the KOI singleton's manager. Unlike MakeABattle, this leaves the object
        // visible.
        if (battler == null) {
            battler = KOI.Instance.bManager;
        }

        battler.CreateEventBattle(this.battle_after_load);
    }

    public void StartLoading()
    {
        WorldManager.Block3dRaycasts = true;
        this.gameObject.SetActive(true);
        // Re-fetched on every call and cached in anim.
        anim = GetComponent<Animator>();
        anim.Play("splash");
    }

    /// <summary>
    /// Loads the current whatever, be it a scene change or a battle call
    /// </summary>
    public void LoadCurrentWhatever()
    {
        Debug.Log("Whatever is loading at " +  Time.time + "next scene: " +  WorldManager.Instance.NextScene
            + ", next to" + WorldManager.Instance.NextTo);

        WorldManager.Instance.LoadAfterTransition();
    }

    public void EndLoading()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Non-grayscale battle load
    /// </summary>
    public void RunAnim()
    {
        this.gameObject.SetActive(true);

        // Plays "start_battle" instead of "splash" and does not set Block3dRaycasts.
        GetComponent<Animator>().Play("start_battle");
    }
}

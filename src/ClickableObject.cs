using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something on a stage the player can tap: an actor, an exit, a chest, a search spot. objT says
/// what a tap does (OnMouseUp); taps are ignored while WorldManager.Block3dRaycasts is set.
/// Highlight effects (the search selector) are copies parented to this object.
/// </summary>
public class ClickableObject : MonoBehaviour
{
    public clickableType objT;
    public bool isVisible = true;

    [Header("ExitPlus: the scene to go to")]
    public SceneEvent nextScene;
    [Header("SeachItem: block of the stage's search flowchart")]
    public string searchBlock = "Start";

    private List<ParticleSystem> effects = new List<ParticleSystem>();

    public void AddEffect(ParticleSystem ps)
    {
        ParticleSystem fx = Instantiate(ps, transform);
        fx.Play();
        effects.Add(fx);
    }

    public void ClearEffects()
    {
        foreach (ParticleSystem fx in effects)
        {
            if (fx != null)
            {
                Destroy(fx.gameObject);
            }
        }
        effects.Clear();
    }

    /// <summary>
    /// Actors (NPC, Crew, InTeam) that can speak become the selected actor and open the talk
    /// confirmation window, which refuses an actor without NPC data (not a crew member).
    /// Exit leaves the scene, ExitPlus changes to nextScene, ToDeck and ToRoom travel there,
    /// Reward opens the chest, SeachItem runs the search block while search is allowed, GrindZone
    /// opens the grind map. The other types do nothing on a tap.
    /// </summary>
    void OnMouseUp()
    {
        if (WorldManager.Block3dRaycasts)
        {
            return;
        }
        WorldManager wm = WorldManager.Instance;
        switch (objT)
        {
            case clickableType.NPC:
            case clickableType.Crew:
            case clickableType.InTeam:
                Actor actor = GetComponent<Actor>();
                if (!actor.canSpeak)
                {
                    return;
                }
                wm.selectedActor = actor;
                wm.SelectActor(actor);
                wm.ShowConfirmationWindow();
                break;
            case clickableType.Exit:
                wm.currentScene.ExitThis();
                break;
            case clickableType.ExitPlus:
                wm.currentScene.ChangeScene(nextScene);
                break;
            case clickableType.ToDeck:
                wm.StartDeck();
                break;
            case clickableType.ToRoom:
                wm.BackToRoom();
                break;
            case clickableType.Reward:
                GetComponent<TreasureReward>().GiveReward();
                break;
            case clickableType.SeachItem:
                if (wm.CheckSearchMode())
                {
                    wm.currentScene.searchFlow.ExecuteBlock(searchBlock);
                }
                break;
            case clickableType.GrindZone:
                KOI.Instance.rBase.LoadGrind();
                break;
        }
    }
}

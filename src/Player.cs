using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The hero on the world map. Instance is set only by Init, which also starts the adventure data.
/// </summary>
public class Player : MonoBehaviour
{
    public AdventureData adventureData = new AdventureData();

    public static Player Instance;

    public void Init()
    {
        Instance = this;
        adventureData.CallStart(this);
    }

    void Update()
    {
        // The hero does not react to input until Init has started the adventure data.
        if (Instance == this)
        {
            // The agent walks by itself: it walks only while the hero moves and the adventure is not paused.
            GetComponent<NavMeshAgent>().isStopped = !adventureData.playStopAdventure || adventureData.moveState != PlayerMoveState.Move;
            adventureData.CallUpdate();
        }
    }
}

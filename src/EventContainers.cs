using UnityEngine;

public class EventContainers : MonoBehaviour
{
    /// <summary>
    /// Encounter data kept as a scene reference for the Knight9battle event.
    /// </summary>
    public HeroesContainer Knight9battle;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An encounter on the world map (battle, item, scene). It chases the hero within chaseRadius
/// (inside its own region when movementLimit is Region) and, once the hero is within radius, stops
/// him and opens eventWin, whose button calls CallYes.
/// </summary>
public class EventObject : MonoBehaviour
{
    public LMType lmType;
    public EventObjectType eventObjectType;
    public MovementLimitEO movementLimit;
    public string regionTag;

    public float radius = 1f;
    public float chaseRadius = 3f;
    public float speed = 1f;

    public GameObject eventWin;
    public UnityEvent onYes = new UnityEvent();

    void Start()
    {
        Player.Instance.adventureData.AddRemoveEventObj(this, true);
    }

    void OnDestroy()
    {
        if (Player.Instance != null)
        {
            Player.Instance.adventureData.AddRemoveEventObj(this, false);
        }
    }

    /// <summary>
    /// Called while the hero walks.
    /// </summary>
    public void CallUpdate()
    {
        AdventureData adventureData = Player.Instance.adventureData;
        Vector3 target = Player.Instance.transform.position;
        float distance = Vector3.Distance(transform.position, target);

        if (distance <= radius)
        {
            adventureData.BeginEncounterEvent();
            eventWin.SetActive(true);
            return;
        }

        bool inLimit = movementLimit == MovementLimitEO.World || adventureData.currentRegion == regionTag;
        if (adventureData.canBeChased && distance <= chaseRadius && inLimit)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Accepts the encounter: closes the window, lets the hero move again, runs onYes and removes
    /// this encounter from the map.
    /// </summary>
    public void CallYes()
    {
        eventWin.SetActive(false);
        AdventureData adventureData = Player.Instance.adventureData;
        adventureData.EndEncounterEvent(true);
        onYes.Invoke();
        adventureData.AddRemoveEventObj(this, false);
        gameObject.SetActive(false);
    }
}

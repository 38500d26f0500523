using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A place on the world map (town, shop...). When the hero comes within radius its button appears;
/// pressing it runs onAction.
/// </summary>
public class PlaceObject : MonoBehaviour
{
    public LMType lmType;
    public float radius = 1f;
    public ButtonPlaceObject button;
    public UnityEvent onAction = new UnityEvent();

    void Start()
    {
        button.Init(this);
        button.gameObject.SetActive(false);
        Player.Instance.adventureData.AddRemovePlaceObj(this, true);
    }

    void OnDestroy()
    {
        if (Player.Instance != null)
        {
            Player.Instance.adventureData.AddRemovePlaceObj(this, false);
        }
    }

    /// <summary>
    /// Called while the hero walks: shows the button within radius, hides it outside.
    /// </summary>
    public void CallUpdate()
    {
        float distance = Vector3.Distance(transform.position, Player.Instance.transform.position);
        button.gameObject.SetActive(distance <= radius);
    }

    public void Action()
    {
        Player.Instance.adventureData.CallStopMove();
        onAction.Invoke();
    }
}

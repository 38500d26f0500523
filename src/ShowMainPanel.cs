using UnityEngine;

using Fungus;

public class ShowMainPanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Slides the panel in from (1000, 1500) to its placed position over 2 seconds.
        iTween.MoveFrom(this.gameObject, iTween.Hash("y", 1500.0f, "x", 1000f, "time", 2.0f, "easetype", iTween.EaseType.easeInExpo));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using Fungus;
using UnityEngine;


public class iNameSlider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Runs on every enable. The object starts at y = 1 and moves back to its placed position over
    /// 1.5 seconds.
    /// </summary>
    private void OnEnable()
    {
        iTween.MoveFrom(gameObject, iTween.Hash("y", 1f, "time", 1.5f, "easetype", iTween.EaseType.easeInBounce));
    }

    // Update is called once per frame
    void Update()
    {

    }
}

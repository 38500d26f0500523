using UnityEngine;

/// <summary>
/// No logic; attaching it changes nothing.
/// </summary>
public class SlayerMapScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

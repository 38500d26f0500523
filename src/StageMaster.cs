using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs this component's callbacks in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class StageMaster : MonoBehaviour
{
    public List<Transform> bsPos;
    public List<Transform> bsCam;

    public GameObject AddLights;

    public GameObject MainLights;
    public GameObject BackDetails;
    public GameObject Surrounding;

    public GameObject Arena; //For setting up details

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void LoadStage (int detail_level, int light_level, int classic_bg_level)
    {

    }
}

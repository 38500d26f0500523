using UnityEngine;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InnerTown : MonoBehaviour
{
    /// <summary>
    /// This is assigned in the Inspector. Start and Update are empty and never read it.
    /// </summary>
    public GameObject innerTown;
    // Start is called before the first frame update
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }
}

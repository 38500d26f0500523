using UnityEngine;

public class debugger_for_rin : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Needs an active object tagged Town; otherwise checkObj is null and reading its name
        // throws.
        GameObject checkObj = GameObject.FindGameObjectWithTag("Town");

        Debug.Log(checkObj.name);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

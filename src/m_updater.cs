/*
 * Sets this object's Text to touch or mouse movement instructions, depending on whether the game
 * runs on a mobile platform. It needs a Text component on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class m_updater : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if (Application.isMobilePlatform)
        {

            gameObject.GetComponent<Text>().text = "<color=#FFFF00>TAP</color> TO MOVE TO A POINT. \n <color=#FFFF00>HOLD</color> YOUR FINGER TO PAUSE MOVEMENT AND AIM.";

        }
        else
        {
            gameObject.GetComponent<Text>().text = "<color=#FFFF00>CLICK</color> TO MOVE TO A POINT. \n <color=#FFFF00>HOLD</color> THE LEFT MOUSE BUTTON TO PAUSE MOVEMENT AND AIM.";
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

using UnityEngine;
using Fungus;
using DG.Tweening;

public class Logo_Appear : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Fades the camera in from full cover over 1.5 s while the logo eases in from x 5, y 5
        // over 2 s.
        Fungus.iTween.CameraFadeAdd();
        Fungus.iTween.CameraFadeFrom(Fungus.iTween.Hash("amount", 1f, "time", 1.5f));
        Fungus.iTween.MoveFrom(gameObject, Fungus.iTween.Hash("y",5f,"x",5f,"time", 2f, "easetype", Fungus.iTween.EaseType.easeInExpo));


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

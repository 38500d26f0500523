/*
 * On enable, fades the camera to 0.4, moves this panel to y 400 over one second and disables town
 * interaction through TownManager. On disable, it removes the fade and re-enables interaction.
 */
using UnityEngine;
using Fungus;

public class WinAppear : MonoBehaviour {

	public TownManager twm;
	void Start () {

		
	}
	
	void Update () {
	
	}

	void OnEnable()
	{
		iTween.CameraFadeAdd ();
		iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 1f));
        iTween.MoveTo(gameObject, iTween.Hash("y", 400f, "time", 1f, "easetype", iTween.EaseType.easeInExpo)); 
        twm.IntDisabler();
	}
	void OnDisable()
	{
		iTween.CameraFadeAdd ();
		iTween.CameraFadeDestroy ();
		twm.IntEnabler ();

	}
}

/*
 * Start buttons that, when pressed, hide the other buttons, then shake and lock the pressed one.
 * They also fade the camera to black and shrink a cover object away. The save-load button hides
 * itself unless ProfileData.saveLoadON is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Fungus;

public class ButtonOne : MonoBehaviour {

	public GameObject[] disablers;
	public GameObject coverer;
	public bool SaveLoads;

	void Start()
	{
		if (!ProfileData.saveLoadON && this.SaveLoads)
		{
			this.gameObject.SetActive (false);
		}
	}

	public void PressOneButtonFromAll()
	{
		foreach (GameObject go in disablers)
		{
			go.SetActive (false);
		}
		iTween.ShakeScale(this.gameObject,iTween.Hash("y",0.3f,"time",0.8f,"dealy",0f));
		this.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
		iTween.CameraFadeAdd ();
		// Timing: the button is destroyed at 1 s, the fade starts at 1 s, and the coverer shrinks
		// from 1.1 s to 1.9 s and is destroyed at 1.9 s.
		Destroy (this.gameObject, 1f);
		iTween.CameraFadeTo (iTween.Hash ("amount", 1f, "time", 2f, "delay", 1f));
		iTween.ScaleTo(coverer,iTween.Hash("y",0.01f,"time",0.8f,"delay",1.1f));
		Destroy(coverer,1.9f);
	}

	public void PressNewButton()
	{
		ProfileData.saveLoadON = false;
		PressOneButtonFromAll ();
	}

	public void LoadData()
	{
		PressOneButtonFromAll ();
		ProfileData.saveLoadON = true;
		SceneManager.LoadScene ("Map");
	}

	public void ExitGame()
	{
		PressOneButtonFromAll ();
		Application.Quit ();
	}
}

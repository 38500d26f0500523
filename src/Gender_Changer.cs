/*
 * Shows the male or female sprite on this object's Image to match TownManager's player gender,
 * refreshing each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gender_Changer : MonoBehaviour {

	public Sprite GenderM;
	public Sprite GenderF;

	public TownManager tManager;

	public Fungus.Character sayChar;

	public Fungus.Character HeroM;
	public Fungus.Character HeroF;

	void OnEnable(){
		RefreshGender ();
	}

	void onStart(){
		RefreshGender ();
	}

	void RefreshGender(){

		if (tManager.playerGender == TownManager.PlayerGender.FEMALE) {
			GetComponent<Image> ().sprite = GenderF;
		} else {
			GetComponent<Image> ().sprite = GenderM;
		}
	}
}

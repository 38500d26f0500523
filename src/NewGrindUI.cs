/*
 * Fills a sector panel from a GrindSector. It reloads grind data, sets the progress slider to
 * completed over needed events, then picks one of three states. An open and finished sector shows
 * the completed marker. An open sector shows neither marker. A closed sector shows the
 * out-of-reach marker and hides the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using M4Game;

public class NewGrindUI : MonoBehaviour
{
	public GameObject stageWin;

	public Text stageName;
	public Slider progressSlider;
	public GameObject completedThing;
	public GameObject outOfReach;
	public GameObject loadingText;

	public Button GrindButton;

	public void UpdateProgress(GrindSector gSector){
		// The grind data is reloaded before any sector values are read.
		KOI.Instance.gZone.LoadGrindData(KOI.Instance.gZone.gZoneManager); 
		this.progressSlider.gameObject.SetActive (true);
		float Val = 0;

		float completed = gSector.completedEvents;
		float needed = gSector.EventsToComplete;

		// For example, 5 of 10 events gives 0.5; with 0 events needed the float division gives
		// infinity or NaN.
		Val = (completed / needed);

		progressSlider.value = Val;

		if (gSector.nowOpened && gSector.EventsToComplete <= gSector.completedEvents) {
			completedThing.SetActive (true);
			outOfReach.SetActive (false);
			// For open sectors, the button is enabled only while GrindZone.TeamCanAct is true.
			if (GrindZone.TeamCanAct) {
				GrindButton.interactable = true;
			} else {
				GrindButton.interactable = false;
			}
		} else if (gSector.nowOpened) {
			completedThing.SetActive (false);
			outOfReach.SetActive (false);
			if (GrindZone.TeamCanAct) {
				GrindButton.interactable = true;
			} else {
				GrindButton.interactable = false;
			}
		} else if (!gSector.nowOpened) {
			outOfReach.SetActive (true);
			completedThing.SetActive (false);
			progressSlider.gameObject.SetActive (false);
			// A closed sector always disables the button, whatever TeamCanAct says.
			GrindButton.interactable = false;
		}

		stageName.text = gSector.sectorName;
	}
}

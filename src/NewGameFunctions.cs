/*
 * Deactivates its own GameObject when EndIntro is called.
 */
using UnityEngine;

public class NewGameFunctions : MonoBehaviour
{
	public void EndIntro() {
		this.gameObject.SetActive(false);
	}
}

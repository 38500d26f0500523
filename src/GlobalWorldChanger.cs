/*
 * Sets the static world value phil_state from 0 to 1.
 */
using UnityEngine;

public class GlobalWorldChanger : MonoBehaviour {

	public void SetPhilStatusDemo(){
		GlobalWorldData.phil_state = 1;
	}
}

public static class GlobalWorldData{
	public static int phil_state = 0;
}

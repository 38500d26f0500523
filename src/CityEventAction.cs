/*
 * Names a scene object and the method that CityAction.CallMethod messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class CityEventAction{
		public string gameObject;
		public string methodName;

}

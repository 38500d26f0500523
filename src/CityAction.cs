/*
 * Describes a city event that fires when all its conditions pass and a random roll succeeds.
 * Firing sends each listed method name to the scene object found by that name. Automatic events
 * are checked and fired by ActivateAcionOnStart, while player-triggered ones are only tested by
 * IsActionAvailable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


[System.Serializable]
public class CityAction{
		// basic event with conditions
		public string name;
		public bool activatedByPlayer;
		
		
		public float chance;
		public CITY_LIST city;
		
		public List<CityActionCondition> conditionList;
		
		public bool forceDeactivated;

		public string description;
		public string descriptionDone;

		public string conversation;

		public List<CityEventAction> DO_SMTH; 
		/* returns true/false upon succesfull check of all conditions and passing the chance */
		public bool ActivateAcionOnStart(){
			if (activatedByPlayer){
				return false;
			}
			bool conditionPassed = true;
			// An empty condition list passes, and the first failing condition stops the loop.
			foreach (CityActionCondition checkingMoment in conditionList){
				if (!checkingMoment.CheckCondition()){
					conditionPassed = false;
					break;
				}
			}			
			bool atTheEnd = ((conditionPassed)&&(CheckChance()));
			if (atTheEnd){
				CallMethod();
			}
			return atTheEnd;
		}

		public bool IsActionAvailable(){
			if (!activatedByPlayer){
				return false;
			}
			bool conditionPassed = true;
			foreach (CityActionCondition checkingMoment in conditionList){
				if (!checkingMoment.CheckCondition()){
					conditionPassed = false;
					break;
				}
			}			
			bool atTheEnd = ((conditionPassed)&&(CheckChance()));
			return atTheEnd;
		}

		public void CallMethod(){
			foreach (CityEventAction action in DO_SMTH) {
				GameObject target = GameObject.Find(action.gameObject);
				if (target != null){
					// SendMessage passes no argument to the named method.
					target.SendMessage(action.methodName);
				} else {
					Debug.Log ("GameObject not found " + action.gameObject);
				}
			} 
		}
		private bool CheckChance(){
			float myChance = UnityEngine.Random.Range (0f, 1f);
			// The roll lies in 0 to 1 inclusive, so chance 0.3 passes about 30% of the time and
			// chance 1 always passes.
			return myChance <= chance; 
		}
}

/*
 * Holds one queued battle action: the attacker, its target and the chosen attack.
 */
using UnityEngine;


[System.Serializable]
public class TurnHandler {
	public string Attacker;
	public string Type;
	
	public GameObject AttackerGO;
	public GameObject Attack_TargetGO;
	public BaseAttack choosenAttack;
}

/*
 * Exposes the scene's challenger spawn point through a static CurrentStage that is set in Start.
 */
using UnityEngine;

public class NewBattleStage : MonoBehaviour
{
	public static NewBattleStage CurrentStage;

	public Transform ChallengerSpawnPoint;
	void Start() {
		CurrentStage = this;
	}
}

using UnityEngine;

public class BattleStageSet : MonoBehaviour
{

    public GameObject dustEffect;
	// Use this for initialization
	void Start ()
    {
	
	}
}

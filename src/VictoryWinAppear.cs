/*
 * Slides the victory face in from x -2 and the victory text up from y -2, each over two seconds,
 * as soon as the object awakes.
 */
using UnityEngine;
using Fungus;

public class VictoryWinAppear : MonoBehaviour {

	public GameObject winFace;
	public GameObject winText;

	void Awake() {

		iTween.MoveFrom(winFace, iTween.Hash("x", -2f, "time", 2f, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveFrom(winText, iTween.Hash("y", -2f, "time", 2f, "easetype", iTween.EaseType.easeInBounce));
	}

	void Start()
	{

	}

	void Update () {
	
	}
}

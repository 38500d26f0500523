using UnityEngine;

public class CardShuffler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		ShuffleThis ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ShuffleThis()
	{
		// On every enable, the card drops from y = 500 to its current position over 3 s,
		// accelerating as it goes.
		iTween.MoveFrom (this.gameObject, iTween.Hash("y",500f, "time", 3f,"easetype",iTween.EaseType.easeInExpo) );
	}

}

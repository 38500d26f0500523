/*
 * On Awake, turns off the FxPro effect on this object for quality levels 0 and 1; does nothing
 * without a settings instance.
 */
using UnityEngine;

public class CameraQuality : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		if (!NewSettings.Instance)
		{
			return;
		}
		if (NewSettings.Instance.Quality == 0 || NewSettings.Instance.Quality == 1)
		{
			GetComponent<FxPro> ().enabled = false;
		}
	}

}

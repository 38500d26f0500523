/*
 * Copies the orthographic size from one camera to another every frame, so both zoom together.
 */
using UnityEngine;

public class CameraFixer : MonoBehaviour
{

	public Camera fixedCam;
	public Camera SlaveCam;
	// Use this for initialization
	void Start ()
	{
	
	}

	private void Update()
	{
		SlaveCam.orthographicSize = fixedCam.orthographicSize;
	}

}

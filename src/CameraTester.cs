/*
 * Test helper that points a RunnerCamera at a target with a chosen angle, once or every frame when
 * AlwaysUpdate is set. It also prints the target's position to a text field each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraTester : MonoBehaviour
{
	[Header("<<<CAMERRA_POS>>>")]
	public float x_orig;
	public float z_orig;
	public float y_orig;
	public bool isHero;

	[Header("<<<TARGET>>>")]
	public Transform targer;
	public float off_x;
	public float off_y;
	public float off_z;
	public bool aroundTarget;


	[Header("<<<OTHER>>>")]
	public SpCams modThisCam;
	public bool AlwaysUpdate;
	public RunnerCamera cam;

	[Header("<<<OTHER>>>")]
	public Text posChecker;

	public void TestYourCam()
	{
		cam.SetFocus (targer);
		cam.SetAngle (modThisCam);
	}


	public void SetFront()
	{
		// Stores the reciprocal of the target's z: a z of 4 gives 0.25, and a z of 0 gives
		// infinity.
		z_orig = 1.0f / targer.transform.position.z;
		cam.SetFront ();
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (AlwaysUpdate)
		{
			TestYourCam ();
		}
		posChecker.text = "X:"+targer.transform.transform.position.x + ", Y:" + targer.transform.position.y + ", Z:" + targer.transform.position.z + ".";
	}



}

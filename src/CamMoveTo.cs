using UnityEngine;

public class CamMoveTo : MonoBehaviour
{

	public Transform target;
	public float speed_move;
	public float speed_rotate;
	public static bool InstantMove;
	public CamFramer controlFrame;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (target == null) {
			return;
		}
		// InstantMove snaps to the target and clears it without calling InstallRender.
		if (InstantMove) {
			transform.position = target.transform.position;
			transform.rotation = target.transform.rotation;
			target = null;
			return;
		}
		// Arrival needs an exact match of position; the camera then takes the target's rotation.
		// Once reached, the target is cleared and InstallRender decides whether the camera keeps
		// rendering.
		if (transform.position == target.transform.position) {
			transform.rotation = target.transform.rotation;
			target = null;
			controlFrame.InstallRender ();
		} else {
			// The camera is forced on while travelling so the motion is drawn.
			controlFrame.cam.enabled = true;
			float step_move = speed_move * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target.position, step_move);
			Vector3 targetDir = target.position - transform.position;
			float step = speed_rotate * Time.deltaTime;
			// Turns toward the target's position, not toward its rotation, by at most speed_rotate
			// radians per second.
			Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0.0f);
			Debug.DrawRay (transform.position, newDir, Color.red);
			transform.rotation = Quaternion.LookRotation (newDir);
		}

	}

}

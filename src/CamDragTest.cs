/*
 * Drags the camera with the left mouse button and snaps it back to its start position with the
 * right button.
 */
using UnityEngine;

public class CamDragTest : MonoBehaviour {

	private Vector3 ResetCamera; 
	private Vector3 Origin; 
	private Vector3 Diference; 
	private bool Drag = false;
	public Camera theCam;

	// Use this for initialization
	void Start () {
		ResetCamera = theCam.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (Input.GetMouseButton (0))
		{
			// Diference is the cursor's world point relative to the camera. Subtracting it from
			// Origin, fixed when the drag began, keeps the grabbed world point under the cursor.
			Diference = (theCam.ScreenToWorldPoint (Input.mousePosition)) - theCam.transform.position;
			if (!Drag) { 
				Drag = true;
				Origin = theCam.ScreenToWorldPoint (Input.mousePosition); 
			}
		} else {
			Drag = false;
		} 
		if (Drag) {
			theCam.transform.position = Origin - Diference; 
		} 
		if(Input.GetMouseButton (1)){ 
			theCam.transform.position = ResetCamera; 
		}
	}
}

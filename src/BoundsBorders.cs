using UnityEngine;
/// <summary>
///  ОГраничитель для фоллоу-камеры
/// </summary>
public class BoundsBorders : MonoBehaviour {
 
	public Camera linkedCamera;
	public BoxCollider boxCollider;
	void Start()
	{
		boxCollider = GetComponent<BoxCollider> ();
		
	}
	void LateUpdate ()
	{
	    // We store the orthographicSize in a variable because we will need it to calculate the horizontal fov
	    float verticalFov = linkedCamera.orthographicSize;
	    // The half-width comes from the half-height and the aspect ratio. A size of 5 on a
	    // 1920x1080 screen gives about 8.9.
	    float horizontalFov = verticalFov * Screen.width / Screen.height;
		Vector3 v3 = linkedCamera.transform.position;
	    // We compare the bounds with the camera fovs
	    Bounds bounds = boxCollider.bounds;
	    // Shifts the camera so that its view edges stay inside the collider box. Z is left
	    // unchanged.
	    linkedCamera.transform.position = new Vector3(Mathf.Clamp(v3.x, bounds.min.x + horizontalFov, bounds.max.x - horizontalFov),
	                                           Mathf.Clamp(v3.y, bounds.min.y + verticalFov, bounds.max.y - verticalFov),
	                                           v3.z);
	}
}

/*
 * Publishes this canvas and its RectTransform as statics in Awake, so other scripts can reach them
 * only once Awake has run.
 */
using UnityEngine;

public class CanvasMapObject : MonoBehaviour
{
	public static CanvasMapObject	Instance;

	public static RectTransform	rectTransform;

	private void Awake()
	{
		CanvasMapObject.Instance = this;
		CanvasMapObject.rectTransform = CanvasMapObject.Instance.GetComponent<RectTransform>();
	}
}

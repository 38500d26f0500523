/*
 * Controls whether a camera keeps rendering. On enable, and whenever InstallRender is called
 * again, quality level 10 leaves the camera on, while any other level turns it on for 0.6 seconds
 * and then off.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Рендерер камер
/// </summary>
public class CamFramer : MonoBehaviour
{

	public Camera cam;
	public bool fullRender;
	/// <summary>
	/// Инстантируется в ,самом начале.
	/// </summary>
	void OnEnable()
	{
		cam = GetComponent<Camera> ();
		InstallRender ();
	}

	public void InstallRender()
	{
		cam = GetComponent<Camera> ();
		// Without a settings instance, quality stays 3 and fullRender keeps whatever value it
		// already had.
		int quality = 3;
		if (NewSettings.Instance)
		{
			quality = NewSettings.Instance.Quality;
			if (quality == 10)
			{
				fullRender = true;
			} else
			{
				fullRender = false;
			}
		}
		if (!fullRender) {
			StartCoroutine (DelayedRenderingS ());
		} else {
			cam.enabled = true;
		}
	}

	public IEnumerator DelayedRenderingS()
	{
		cam = GetComponent<Camera> ();
		if (cam != null) {
			cam.enabled = true;
		}
		yield return new WaitForSeconds (0.6f);
		if (cam != null) {
			cam.enabled = false;
		}
    }
}

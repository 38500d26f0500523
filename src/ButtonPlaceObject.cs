/*
 * Forwards Action to the PlaceObject passed to Init, so Init must run first.
 */
using UnityEngine;

public class ButtonPlaceObject : MonoBehaviour
{
	private PlaceObject	m_PlaceObject;

	public void Init(PlaceObject plObj)
	{
		m_PlaceObject = plObj;
	}

	public void Action()
	{
		m_PlaceObject.Action();
	}
}

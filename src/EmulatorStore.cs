/*
 * Holds a list of virtual goods and exposes the most recently awakened instance through a static
 * field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class EmulatorStore : MonoBehaviour {

	public static EmulatorStore Instance;

	public List<sNum> virtualGoods = new List<sNum>();

	private void Awake() {
		Instance = this;
	}
}

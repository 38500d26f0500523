/*
 * On start, activates the object assigned to activateFog.
 */
using Torteria;
using UnityEngine;
using Fungus;

public class activator : MonoBehaviour {
    public GameObject activateFog;

    // Use this for initialization
    void Start () {
        activateFog.gameObject.SetActive(true);
	}
}

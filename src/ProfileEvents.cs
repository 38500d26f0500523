/*
 * Inspector-assigned UnityEvents fired around profile creation, loading, saving and slot save and
 * load.
 */
using UnityEngine;
using UnityEngine.Events;

public class ProfileEvents : MonoBehaviour {
	public UnityEvent BeforeProfileCreateEv;
	public UnityEvent ProfileCreateEv;
	public UnityEvent BeforeLoadProfileEv;
	public UnityEvent LoadProfileEv;
	public UnityEvent BeforeSaveProfileEv;
	public UnityEvent SaveProfileEv;
	public UnityEvent SaveSlot;
	public UnityEvent LoadSlot;
}

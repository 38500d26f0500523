/*
 * At start, shows the mobile text object on mobile platforms and the other object everywhere else;
 * neither object is hidden here.
 */
using UnityEngine;
using UnityEngine.UI;

public class m_upd_info : MonoBehaviour {

    public GameObject m1text;
    public GameObject p1text;

	// Use this for initialization
	void Start () {

        if (Application.isMobilePlatform)
        {
            m1text.SetActive(true);
        }
        else
        {
            p1text.SetActive(true);
        }
	}

}

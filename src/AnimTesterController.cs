/*
 * Test controller: number keys 1 to 4 play the states Action0 to Action3 on the assigned Animator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimTesterController : MonoBehaviour
{
    public Animator doer;

	void Start ()
    {
		
	}
	
	void Update ()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha1))
        {
            doer.Play("Action0");
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha2))
        {
            doer.Play("Action1");
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha3))
        {
            doer.Play("Action2");
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.Alpha4))
        {
            doer.Play("Action3");
        }
    }
}

/*
 * When the animator leaves the state this behaviour is attached to, sets the named bool parameter
 * to the configured value.
 */
using UnityEngine;

public class SpeakOnce : StateMachineBehaviour
{
    public string bool_name;
    public bool bool_val;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(bool_name, bool_val);
    }
}

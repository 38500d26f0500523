/*
 * Sets the animator's MaskID to MaskStateToUse while this state runs, and resets it to 0 when the
 * state exits.
 */
using UnityEngine;

public class UseMask : StateMachineBehaviour {

    public int MaskStateToUse = 1;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("MaskID", MaskStateToUse);
    }

    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("MaskID", 0);
    }
}

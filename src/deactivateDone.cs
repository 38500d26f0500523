/*
 * Deactivates the animated GameObject whenever the Animator leaves a state carrying this
 * behaviour.
 */
using UnityEngine;

public class DeactivateDone : StateMachineBehaviour {

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
    }
}

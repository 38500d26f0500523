/*
 * Animator state behaviour whose state-enter hook does nothing.
 */
using UnityEngine;

public class Test_Behavior : StateMachineBehaviour
{
   
     public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

}

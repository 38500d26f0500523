/*
 * Provides an animator state behaviour that resets the AnimID and MaskID integer parameters to 0
 * whenever its state exits, and a window that is shown or hidden on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoOnce : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("AnimID", 0);
        animator.SetInteger("MaskID", 0);
    }
}

public class EarlyAccessWin : MonoBehaviour
{
    public void ShowHideThis (bool toShow)
    {
        this.gameObject.SetActive(toShow);
    }
}

using UnityEngine;

/// <summary>
/// On entering a state, sets AnimID to a random whole number from 1 to rnd_max - 1; for example,
/// rnd_max 4 gives 1, 2 or 3.
/// </summary>
public class AnimRnd : StateMachineBehaviour {
    public int rnd_max;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int rnd = Random.Range(1, rnd_max);
        animator.SetInteger("AnimID", rnd);
    }
}

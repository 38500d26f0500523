/*
 * Drives an Animator from a UI button, either as an open/close toggle or as a one-way trigger.
 */
using UnityEngine;

public class AnimMenuActivator : MonoBehaviour {
    public bool canToogle;
    public bool isInstant = true;
    public Animator anim;
    public string animToPlay;
    public int newState;
    

    public void UseButton()
    {
        if(canToogle)
        {
            // The toggle state lives in the Animator's "isOpen" bool rather than in this script.
            if(!anim.GetBool("isOpen"))
            {
                //если закрыто
                CheckInstant();
                anim.SetBool("isOpen", true);
            }
            else
            {
                //если открыто
                anim.SetBool("isOpen", false);
                // Closing always plays the "close" state, whatever animToPlay is set to.
                anim.Play("close");
            }
        }
        else
        {
            CheckInstant();
        }
    }

    private void CheckInstant()
    {
        if (isInstant)
        {
            RunAnimation();
        }
        else
        {
            SetAnimState();
        }
    }
    private void RunAnimation()
    {
        anim.Play(animToPlay);
    }
    private void SetAnimState()
    {
        // In this mode animToPlay is the name of an integer parameter, and newState is its value.
        anim.SetInteger(animToPlay, newState);
    }
}

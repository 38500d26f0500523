/*
 * Each frame sets the Animator's "is_running" from whether the player is in the Move state and the
 * animation is not paused, and mirrors that on a play/stop button icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlayerMap : MonoBehaviour
{
    public Animator SlayerAnim;

    public float RotateSpeed;

    public Player thePlayer;

    public ButtonPlayStop iindicator;

    private bool m_AnimPause = false;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector value with this object's own Animator.
        SlayerAnim = this.GetComponent<Animator>();
    }

    public void SetAnimPause(bool pause)
    {
        m_AnimPause = pause;
    }

    // Update is called once per frame
    void Update()
    {
        // SetAnimPause(true) forces the idle branch even while the player is moving.
        if (thePlayer.adventureData.moveState == PlayerMoveState.Move && !m_AnimPause)
        {
            SlayerAnim.SetBool("is_running", true);
            iindicator.buttonIcon.sprite = iindicator.playIcon;
        } else
        {
            SlayerAnim.SetBool("is_running", false);
            iindicator.buttonIcon.sprite = iindicator.stopIcon; 
        }

    }
}

/*
 * Returns the assigned lq_replacer object when it is set, otherwise this component's own
 * GameObject.
 */
using UnityEngine;

public class LQ_Eff_Processor : MonoBehaviour {

    public GameObject lq_replacer;

    public GameObject ReplaceLQ()
    {
        if (lq_replacer != null)
        {
            return lq_replacer;
        }
                return gameObject;
    }
}

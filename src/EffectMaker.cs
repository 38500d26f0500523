/*
 * When autoRemove is set, every enable starts a timer that deactivates the object after delay
 * seconds, so an effect that is enabled again hides itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectMaker : MonoBehaviour
{
    public bool autoRemove;
    public float delay;

    private void OnEnable()
    {
        if (this.autoRemove) StartCoroutine(RemoveEffectCoroutine(this.delay));
    }

    private IEnumerator RemoveEffectCoroutine(float sDelay)
    {
        yield return new WaitForSeconds(sDelay);
        this.gameObject.SetActive(false);
    }
}

/*
 * Each frame, a Space key press hides the mesh renderers of the listed objects and then triggers
 * the burst on the linked LifeTile.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectActivator : MonoBehaviour
{
    public LifeTile lTEffect;
    public List<GameObject> hideEffects = new List<GameObject>();

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            foreach (GameObject go in hideEffects)
            {
                // Each listed object needs a MeshRenderer; only rendering is turned off, and the
                // objects stay active.
                go.GetComponent<MeshRenderer>().enabled = false;
            }

            this.lTEffect.BurstThis();
        }
    }
}

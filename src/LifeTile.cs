/*
 * Tile that fires a Burst animation trigger and then sends each of its health particles toward
 * TargetPlayer at mSpeed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LifeTile : MonoBehaviour {

    public List<HealthParticle> LifeParticles;
    public Transform TargetPlayer;
    public float mSpeed = 0.1f;

	public void BurstThis()
    {
        GetComponent<Animator>().SetTrigger("Burst");
    }

    public void MoveToPlayer()
    {
        Debug.Log("Tile broken");

        // The Animator is turned off before the particles start, and mSpeed is passed unchanged to
        // each particle's StartMovin.
        gameObject.GetComponent<Animator>().enabled = false;

        foreach(HealthParticle part in LifeParticles)
        {
            part.StartMovin(TargetPlayer, mSpeed);
        }

    }
}

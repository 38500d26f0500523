/*
 * After a random delay of 0.1 to 0.7 seconds, moves this object toward a target every frame until
 * it reaches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealthParticle : MonoBehaviour
{
    public void StartMovin(Transform TargetPlayer, float mSpeed)
    {
        StartCoroutine(IEMoveToPlayer(TargetPlayer, mSpeed));
    }

    IEnumerator IEMoveToPlayer(Transform TargetPlayer, float mSpeed)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.7f));
        // The target's position is read again each frame, so a moving target is followed.
        while(MoveTowardsTarget(TargetPlayer.position, mSpeed)) {
            yield return null;
        }
    }

    private bool MoveTowardsTarget(Vector3 target, float speed)
    {
        var newPosition = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        transform.position = newPosition;
 
        // MoveTowards never overshoots, so the position eventually equals the target and the loop
        // ends.
        return target != newPosition;
     }
}

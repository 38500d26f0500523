/*
 * Walks an NPC animator to a target transform in a coroutine. It first turns the object toward the
 * target each frame until its rotation stops changing, then moves it at the given speed until it
 * arrives, with the walking flag on throughout. While walking, animator speed is speed divided by
 * 4, reset to 1 afterwards, e.g. speed 2 plays at 0.5.
 */
using UnityEngine;
using System.Collections;

public class SceneMoveController : MonoBehaviour
{
    private float AnimStep = 4.0f;
    public static bool CanMove = true;
    public static SceneMoveController Instance;
    private IEnumerator MoveTarget(Animator MovingObject, Transform Target, float speed)
    {
        MovingObject.SetBool("isWalking", true);
        MovingObject.speed = speed/AnimStep;
        while (RotateTowardsTarget(Target, MovingObject.transform))
        {
            yield return null;
        }
        while (WalkTowardsTarget(MovingObject, Target.position, speed))
        {
            yield return null;
        }
        MovingObject.SetBool("isWalking", false);
        MovingObject.speed = 1;
    }
    private bool WalkTowardsTarget(Animator Mover, Vector3 target , float speed)
    {
        Vector3 newpos = Vector3.MoveTowards(Mover.transform.position, target, speed * Time.deltaTime);
        Mover.transform.position = newpos;
        // Stays true while the new position differs from the target, so the loop ends on the frame
        // MoveTowards lands on it.
        return target != newpos;
    }
    private bool RotateTowardsTarget(Transform target, Transform executer)
    {
        Vector3 targetDirection = target.transform.position - executer.transform.position;
        Quaternion lastRotation = executer.transform.rotation;
        // Turns at most 4.5 radians per second; a frame that leaves the rotation unchanged ends
        // the turning loop.
        executer.transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(executer.transform.forward, targetDirection, 4.5f * Time.deltaTime, 0.0f));
        if (lastRotation == executer.transform.rotation)
        {
            return false;
        }
        else
        {
            lastRotation = executer.transform.rotation;
            return true;
        }

    }
    public void MoveNpcToZone(Animator Mover, Transform target, float speed)
    {
        StartCoroutine(MoveTarget(Mover, target, speed));
    }
    void Start()
    {
        // Instance is assigned in Start, so it is not set before this object's Start has run.
        Instance = this;
    }
}

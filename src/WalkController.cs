/*
 * Moves a battle unit to a point and back by walking or by DOTween jumps, spawning dust effects
 * and driving the animator's AnimID. Awake fills the movements table only while a battle
 * controller is active. MoveToTarget looks up the step function for the chosen type and calls it
 * once per frame until it returns false. A jump is a tween started once and then polled; jumpTween
 * is cleared on arrival so the next jump can build a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WalkController : MonoBehaviour
{
    public GameObject dustPrefab;
    public Animator animator;
    public int walkAnimationId = 111;
    public int jumpAnimationId = 1;
    public float MoveSpeedMod = 10f;

    /// <summary>
    /// Maps each movement type to a per-frame step that returns true while still moving. NONE maps
    /// to null, which ends the move loop after a single frame.
    /// </summary>
    private Dictionary<MovementType, System.Func<Vector3, float, float, bool>> movements = new Dictionary<MovementType, System.Func<Vector3, float, float, bool>>();
    private GameObject target;
    private Vector3 targetPosition;
    private GameObject effectDust;
    private Tween jumpTween;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void Awake()
    {
        if (KOI.Instance == null)
            return;

        if (KOI.Instance.bController == null)
            return;

        if (KOI.Instance.bController.gameObject.activeSelf)
        {
            movements = new Dictionary<MovementType, System.Func<Vector3, float, float, bool>>
            {
                { MovementType.LEAP, JumpTowardsTarget },
                { MovementType.WALK, WalkTowardsTarget },
                { MovementType.NONE, null },
            };
        }
        else
        {
            Debug.Log("No battle at the moment.");
        }
    }

    public IEnumerator MoveToTarget(MovementType movementType, float movementDelay, Vector3 target, float speed, float height)
    {
        yield return new WaitForSeconds(movementDelay);

        int animationId = movementType == MovementType.LEAP ? jumpAnimationId : walkAnimationId;
        animator.SetInteger("AnimID", 12);
        animator.Play("12_Go");
        MakeDustAttached();
        MakeDustX();
        if (movementType == MovementType.LEAP)
            MakeDust();


        var movement = movements[movementType];

        bool move = true;

        while (move)
        {
            // Yielding before each step makes the first step run on the frame after the animation
            // and dust setup.
            yield return null;

            if (movement == null)
            {
                move = false;
            }
            else
            {
                move = movement.Invoke(target, speed, height);
            }
        }

        animator.SetInteger("AnimID", 0);
    }

    /// <summary>
    /// Leaps onto the target with the attack animation. After a 0.1 s delay, it polls the jump
    /// until arrival, then resets AnimID to 0 and leaves dust at the landing spot.
    /// </summary>
    public IEnumerator SlayTheTarget(Vector3 target, float height)
    {
        animator.SetInteger("AnimID", 2);
        yield return new WaitForSeconds(0.1f);

        MakeDustAttached();

        while (JumpTowardsTarget(target, 100f, height))
        {
            yield return null;
        }

        animator.SetInteger("AnimID", 0);

        MakeDust();
    }

    public IEnumerator RotateTowardsTargetCoroutine(GameObject target, GameObject executer, float delay = 0f)
    {
        while (RotateTowardsTarget(target, executer))
        {
            yield return null;
        }
    }

    /// <summary>
    /// Same pattern as SlayTheTarget but with the return animation, so the unit jumps back to where
    /// it started.
    /// </summary>
    public IEnumerator ReturnToStartPosition(Vector3 startPosition, float jumpSpeed, float jumpHeight)
    {
        animator.SetInteger("AnimID", 11);
        animator.Play("11_Return");
        yield return new WaitForSeconds(0.1f);
        MakeDustAttached();

        while (JumpTowardsTarget(startPosition, 100f*MoveSpeedMod , jumpHeight * 50f))
        {

            yield return null;
        }

        animator.SetInteger("AnimID", 0);
        MakeDust();
    }

    /// <summary>
    /// The step size is 200 × MoveSpeedMod × deltaTime, independent of the speed argument. With the
    /// default MoveSpeedMod of 10 and a 60 fps frame (about 0.0167 s), that is roughly 33 units per
    /// frame. MoveTowards clamps at the target, so the loop ends exactly on it.
    /// </summary>
    private bool WalkTowardsTarget(Vector3 target, float speed, float height = 0f)
    {
        var newPosition = Vector3.MoveTowards(transform.position, target, 200f * MoveSpeedMod * Time.deltaTime);
        transform.position = newPosition;

        return target != newPosition;
    }

    /// <summary>
    /// Arrival is detected by Vector3 equality, which Unity compares approximately. Clearing
    /// jumpTween at that point is what lets DoJump create a fresh tween for the next jump.
    /// </summary>
    private bool JumpTowardsTarget(Vector3 target, float speed, float height)
    {
        DoJump(target, speed, height);
        if (target == transform.position)
            jumpTween = null;
        return target != transform.position;
    }

    /// <summary>
    /// A tween is only created when none is in flight. Its duration is the distance divided by a
    /// fixed 50 regardless of the speed argument, e.g. 100 units away takes 2 seconds, with jump
    /// power 1 and one jump.
    /// </summary>
    public void DoJump(Vector3 target, float speed, float height)
    {
        if (jumpTween == null)
        {
            speed = 50f;
            jumpTween = transform.DOJump(target, 1f, 1, Vector3.Distance(transform.position, target) / speed);
        }
    }

    private void MakeDust()
    {
        if (!dustPrefab)
            return;

        effectDust = ObjectPoolController.Instantiate(dustPrefab);
        effectDust.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Spawns ClapDust under the BattleController and records it in CreatedEffects. This replaces
    /// effectDust, so MoveToTarget calls MakeDustAttached first to parent its dust before the
    /// reference changes.
    /// </summary>
    private void MakeDustX()
    {
         effectDust = Instantiate(eMachine.Instance.ClapDust, BattleController.Instance.transform);
            KOI.Instance.bManager.CreatedEffects.Add(effectDust);
            effectDust.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
      
    }

    /// <summary>
    /// Parents the new dust to this unit so it follows the movement. If there is no prefab,
    /// MakeDust created nothing and parenting is skipped.
    /// </summary>
    private void MakeDustAttached()
    {
        MakeDust();
        if (!dustPrefab || !effectDust)
            return;
        effectDust.transform.SetParent(gameObject.transform);
    }

    /// <summary>
    /// Turns the executer's forward direction toward the target by at most 4.5 radians per second.
    /// It returns false once a frame leaves the rotation unchanged, which ends
    /// RotateTowardsTargetCoroutine.
    /// </summary>
    private bool RotateTowardsTarget(GameObject target, GameObject executer)
    {
        Vector3 targetDir = target.transform.position - executer.transform.position;
        Quaternion prev = executer.transform.rotation;
        executer.transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(executer.transform.forward, targetDir, 4.5f * Time.deltaTime, 0.0f));
        if (prev == executer.transform.rotation)
            return false;
        prev = executer.transform.rotation;
        return true;
    }
}

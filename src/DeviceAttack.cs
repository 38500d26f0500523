/*
 * Sends the hero's device object to the target and back. It waits 0.2 seconds, starts the cast and
 * device animations, and flies the device at projSpeed until it reaches the aim point. It then
 * applies a hit effect and damage, pauses, flies the device home and resets the device's animator.
 */
using System.Collections;
using System.Collections.Generic;
using HeroDataModel;
using UnityEngine;

public class DeviceAttack : AttackController
{
    public GameObject device;
    private Vector3 devicePosition;

    public override void InitAttack(Animator animator, List<GameObject> targets, HeroController hero, HeroDataModel.Action action)
    {
        base.InitAttack(animator, targets, hero, action);
        // Requires the hero data to have a device; that device's GameObject is what moves.
        device = hero.hero.device.gameObject;
    }

    public override IEnumerator Attack()
    {
        if (GetFirstTarget() == null)
        {
            yield break;
        }

        // Home position for the return flight.
        devicePosition = device.transform.position;
        yield return new WaitForSeconds(0.2f);
        
        animator.SetInteger("AnimID", 2);
        // ChargeDevice sets targetPosition and projSpeed, with or without a weapon equipped.
        ChargeDevice();

        CasterEffect();
        // With a weapon equipped, the caster effect spawned just before is removed at once with
        // Unity's Destroy.
        if (weapon != null && effectsCAST != null)
        {
            Destroy(effectsCAST);
        }

        while (DeviceAttacks(targetPosition))
            yield return null;

        animator.SetInteger("AnimID", 0);
        MakeDeviceHitEffect();
        // No hit roll happens in this class, so DoDamage goes by the will_get_damage flags the
        // targets already hold.
        DoDamage();
        yield return new WaitForSeconds(0.3f);
        while (DeviceAttacks(devicePosition))
            yield return null;
        if (device.GetComponent<Animator>() != null)
        {
            device.GetComponent<Animator>().SetInteger("animID", 0);
        }
    }

    /// <summary>
    /// Moves the device at projSpeed units per second, half the rate ProjectileAttacks uses, and
    /// returns true until it arrives.
    /// </summary>
    private bool DeviceAttacks(Vector3 target)
    {
        Vector3 newPosition = Vector3.MoveTowards(device.transform.position, target, projSpeed * Time.deltaTime);
        device.transform.position = newPosition;
        return target != newPosition;
    }

    private void ChargeDevice()
    {
        if (targets.Count == 1)
        {
            GameObject target = GetFirstTarget();
            Vector3 offset = Vector3.zero;
            // offset stays zero, so the aim point is the target's own position.
            targetPosition = new Vector3(target.transform.position.x + offset.x, target.transform.position.y,
                target.transform.position.z + offset.z);
        }
        else
        {
            targetPosition = battleCenterPosition;
        }

        if (device.GetComponent<Animator>() != null)
        {
            device.GetComponent<Animator>().SetInteger("animID", 1);
        }

        projSpeed = currentAction.ProjSpeed;
    }


    private void MakeDeviceHitEffect()
    {
        if (currentAction.TargetEffect != null)
        {
            GameObject target = GetFirstTarget();
            effectsDMG = ObjectPoolController.Instantiate(currentAction.TargetEffect);
            effectsDMG.transform.position = new Vector3(target.transform.position.x,
                target.transform.position.y + 2.5f, target.transform.position.z);
        }
    }
}

/*
 * Contract: set a target GameObject, then run the attack as a coroutine.
 */
using UnityEngine;
using System.Collections;

public interface IAttack
{
    void SetTarget(GameObject target);
    IEnumerator Attack();
}

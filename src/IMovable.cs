/*
 * Contract: Init with target, speed and height, then Move returning a bool.
 */
using UnityEngine;
public interface IMovable
{
    void Init(Vector3 target, float speed, float height);
    bool Move();
}

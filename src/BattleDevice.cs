/*
 * Unity component that holds one serialized Device and exposes it through a read-write property.
 */
using HeroDataModel;
using UnityEngine;

public class BattleDevice : MonoBehaviour
{
    [SerializeField]
    private Device device;

    public Device Device { get => device; set => device = value; }
}

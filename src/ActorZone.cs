/*
 * Labels a scene zone with a name and an actorZoneType.
 */
using UnityEngine;

public class ActorZone : MonoBehaviour {
    public string           zName;
    public actorZoneType    zType;
}

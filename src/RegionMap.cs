using UnityEngine;

/// <summary>
/// Marks a region collider on the world map; regionTag is looked up in RegionManager.
/// </summary>
public class RegionMap : MonoBehaviour
{
    public string regionTag;
}

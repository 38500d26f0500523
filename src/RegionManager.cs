using System.Collections;
using UnityEngine;

/// <summary>
/// Names and descriptions of the map regions, keyed by RegionMap.regionTag. Instance is set only by
/// Init.
/// </summary>
public class RegionManager : MonoBehaviour
{
    public RegionData[] regions;

    public static RegionManager Instance;

    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// Waits one frame, then shows the region's name and info in the adventure UI.
    /// </summary>
    public IEnumerator DelaySetData(RegionMap region)
    {
        yield return null;

        RegionData data = GetRegion(region.regionTag);
        if (data != null)
        {
            AdventureUIManager.Instance.regionData.SetData(data.regionName, data.regionInfo);
        }
    }

    RegionData GetRegion(string regionTag)
    {
        for (int i = 0; i < regions.Length; i++)
        {
            if (regions[i].regionTag == regionTag)
            {
                return regions[i];
            }
        }

        Debug.LogError("Region not found[" + regionTag + "]");
        return null;
    }

    [System.Serializable]
    public class RegionData
    {
        public string regionTag;
        public string regionName;
        public string regionInfo;
    }
}

// Stands in for ClockStone's ObjectPoolController: instances of a prefab are reused instead of destroyed.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolController
{
    private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    /// <summary>An inactive pooled copy of prefab made active again, else a new copy.</summary>
    public static GameObject Instantiate(GameObject prefab)
    {
        return Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
    }

    public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> pool;
        if (pools.TryGetValue(prefab, out pool))
        {
            pool.RemoveAll(g => g == null);
            if (pool.Count > 0)
            {
                GameObject reused = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                reused.transform.SetParent(null);
                reused.transform.position = position;
                reused.transform.rotation = rotation;
                reused.transform.localScale = prefab.transform.localScale;
                reused.SetActive(prefab.activeSelf);
                return reused;
            }
        }
        // Every prefab's copy is tracked for pooling here, unlike ClockStone, which pools only
        // prefabs carrying a PoolableObject component and instantiates and destroys the others
        // normally.
        GameObject copy = Object.Instantiate(prefab, position, rotation);
        prefabOf[copy] = prefab;
        return copy;
    }

    /// <summary>A pooled copy is deactivated and kept for reuse; any other object is destroyed.</summary>
    public static void Destroy(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab) || prefab == null)
        {
            prefabOf.Remove(obj);
            Object.Destroy(obj);
            return;
        }
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }
        if (!pool.Contains(obj))
        {
            obj.SetActive(false);
            pool.Add(obj);
        }
    }
}

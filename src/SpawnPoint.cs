/*
 * Serializable holder for a single region name, with no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoint
{
    public string regionName;
}

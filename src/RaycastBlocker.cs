/*
 * Keeps WorldManager.Block3dRaycasts true while any listed object exists; once all are null or
 * destroyed, clears it and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaycastBlocker : MonoBehaviour
{
    public List<GameObject> blockingObjects = new List<GameObject>();

    void Update()
    {
        bool shouldDisable = true;
        foreach (GameObject obj in blockingObjects)
        {
            // Destroyed objects compare equal to null here; an empty list also counts as none
            // existing.
            if (obj != null) { shouldDisable = false; }
        }
        if (shouldDisable)
        {
            WorldManager.Block3dRaycasts = false;
            Destroy(gameObject);
        }
        else
        {
            WorldManager.Block3dRaycasts = true;
        }
        
    }
}

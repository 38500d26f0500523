/*
 * Swaps this object's MeshRenderer material for the current scene's sky material, keeping the
 * existing one when there is no world manager, scene or sky.
 */
using UnityEngine;

public class SkyMaker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (WorldManager.Instance == null) { return; }
        if (WorldManager.Instance.currentScene == null) { return; }

        if (WorldManager.Instance.currentScene.originalSky != null)
        {
            GetComponent<MeshRenderer>().material = WorldManager.Instance.currentScene.originalSky;
        }

    }
}

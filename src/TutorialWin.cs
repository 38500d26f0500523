/*
 * Shows tutorial hints that appear once per Strigger kept in SaveLoad.Instance.sTurtorial.
 * CreateHint clones this hint under AllPanesCanvas unless its Strigger is recorded, and may turn
 * on the global 3D raycast block. Each copy re-checks on Start, then either destroys itself or
 * joins AllTutorWins. CloseAndSave records the Strigger, releases the block and removes the copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialWin : MonoBehaviour {

    public string the_strigger;

    /// <summary>
    /// Refreshed to the current screen size by every hint's Start.
    /// </summary>
    public static Rect screenRect;

    public static List<TutorialWin>
        AllTutorWins = new List<TutorialWin>();

    public bool blocksRaycast;

    public void CreateHint()
    {
        if (WorldManager.Instance.CheckStrigger(SaveLoad.Instance.sTurtorial, the_strigger))
            return;

        TutorialWin xHint = Instantiate(
            this, WorldManager.Instance.AllPanesCanvas);

        if (blocksRaycast)
            WorldManager.Block3dRaycasts = true;
    }

    void Start()
    {
        screenRect = new Rect(0f, 0f, Screen.width, Screen.height);

        if (WorldManager.Instance.CheckStrigger(SaveLoad.Instance.sTurtorial, the_strigger))
        {
            Destroy(this.gameObject);
        }
        else
        {
            gameObject.SetActive(true);
            AllTutorWins.Add(this);
        }
    }

    public void CloseAndSave()
    {
        SoundController.Instance.aSound("hint");

        WorldManager.Instance.AddStrigger(SaveLoad.Instance.sTurtorial, the_strigger);

        if (blocksRaycast)
            WorldManager.Block3dRaycasts = false;

        AllTutorWins.Remove(this);
        Destroy(this.gameObject);
    }
}

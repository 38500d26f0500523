/*
 * Holds one grind zone's name, sectors, music and selected sector, and publishes itself through a
 * static Instance. It refreshes all sectors in two passes, and BackToBase saves and transitions to
 * the private room.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GrindZoneManager : MonoBehaviour
{
    public string gZoneName;
    public GrindSector currentGrindSector;
    
    public static GrindZoneManager Instance;
    public List<GrindSector> sectorList;
    public NewGrindUI gui;
    public AudioClip music;

    void Start()
    {
        // Set in Start, so after a zone swap the newest instance takes over once it starts.
        Instance = this;
    }

    public void BackToBase()
    {
        Debug.Log("Now closing Grind Mode");
        SaveLoad.Instance.Save();
        WorldManager.Instance.NextTo = GameMode.P_ROOM;
        WorldManager.Instance.ReturnTo = GameMode.P_ROOM;
        WorldManager.Instance.WorldTransition.StartLoading();
    }

    public void CheckAndHighlight()
    {
        foreach (GrindSector sector in sectorList)
        {
            // Every sector opens its neighbours before any animation is refreshed, so list order
            // does not change what is shown.
            sector.CheckNeighbor();
        }

        foreach (GrindSector sector in sectorList)
        {
            sector.UpdateSector();
        }
    }

    public void ProgressCurrent()
    {
        if (currentGrindSector != null)
        {
            currentGrindSector.ProgressNext();
        }
    }
}

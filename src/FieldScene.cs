/*
 * Holds one field event's flowchart, texts, rewards and actor lists; ExecuteFieldScene runs the
 * flowchart block named in BlockToRun, which defaults to Begin.
 */
using System.Collections.Generic;
using UnityEngine;
using Fungus;

public class FieldScene : MonoBehaviour
{
    public GameObject SceneToLoad;

    public Flowchart Event;

    public string TextOfEvent;
    public string NameOfEvent;

    public int coins;
    public int tokens;

    public List<Object> items;

    public string BlockToRun = "Begin";

    public List<Transform> scenePositions;

    public List<Actor> PlayerActors;
    public List<Actor> OtherActors;

    public void ExecuteFieldScene()
    {
        Event.ExecuteBlock(BlockToRun);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }
}

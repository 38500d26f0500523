/*
 * Sets up a scene event in WorldManager. CreateThisEvent sets the game mode to SCENE, saves if
 * asked, clears the created actors and instantiates the scene under the world manager. It then
 * creates each listed actor, the crew and the reward, and applies transitions and search mode. If
 * the new scene carries a NewPrivateRoom, the mode becomes P_ROOM instead. An optional flowchart
 * is instantiated under the scene, kept as the global flowchart and started at eventBlock, and
 * optional music plays.
 */
using UnityEngine;
using Fungus;
using System.Collections.Generic;


public class SceneEvent : MonoBehaviour {
    public Flowchart eventFlowchart;
    public string eventBlock = "Start";
    public EventSceneManager theScene;
    public List<EventDataChars> eventChars = new List<EventDataChars>();
    public bool ShowCrew = true;
    public EventDataItem eventReward;
    public bool TransitionsOpened=false;
    public bool SearchOpened = false;
    public AudioClip music;
    //Save on enter
    public bool SaveOnEnterEvent;
    public string eventSaveName;

    public void CreateThisEvent() {
        WorldManager.currentGameMode = GameMode.SCENE;
        SaveThisEvent();

        WorldManager theWM = WorldManager.Instance;
        //Clear lists!
        theWM.CreatedActors.Clear();
        // Crew, reward, transitions and search mode are applied to this new instance, so it must
        // exist first.
        theWM.currentScene = Instantiate(theScene, theWM.gameObject.transform);
        foreach (EventDataChars worker in eventChars)
        {
            theWM.CreateActorPlus(worker.npc_actor, worker.npc_position, worker.npc_new_name, worker.replace_flow, worker.block_name, worker.new_face, worker.is_clickable);
        }
        if (ShowCrew)
        {
            theWM.currentScene.CreateCrew();
        }
        if (eventReward!=null)
        {
            theWM.currentScene.CreateReward(eventReward.theReward);
        }
        theWM.currentScene.ShowTransitions(TransitionsOpened);
        theWM.currentScene.ChangeSearchMode(SearchOpened);
        //Check if it's a room
        if (theWM.currentScene.gameObject.GetComponent<NewPrivateRoom>()!=null)
        {
            WorldManager.currentGameMode = GameMode.P_ROOM;
            NewPrivateRoom.RoomShow = true;
            Debug.Log("That's not a scene, it's a room!");
        }
        if (eventFlowchart!=null)
        {
            print("Global Event loaded.");
            //Need global flowchart to pass information to Dialog parts!
            theWM.currentGlobalFlowchart = Instantiate(eventFlowchart,theWM.currentScene.transform);
            theWM.currentGlobalFlowchart.ExecuteBlock(eventBlock);
        }
        //If event has music
        if (music!=null)
        {
            MusicController.Instance.PlayMeThatSong(music);
        }
    }

    /// <summary>
    /// Saves only when a save name is set and SaveOnEnterEvent is on, storing SCENE as the location
    /// and the name as the last saved scene before forcing the save.
    /// </summary>
    public void SaveThisEvent() {
        if (eventSaveName!=string.Empty)
        {
            if (SaveOnEnterEvent)
            {
                SaveLoad.Instance.CurrentLocation = GameMode.SCENE;
                SaveLoad.Instance.CurrentLocation = GameMode.SCENE;
                SaveLoad.Instance.LastSavedScene = eventSaveName;
                SaveLoad.Instance.ForceSave();
            }
        }
    }
    
}
[System.Serializable]
public class EventDataChars {
    public Actor npc_actor;
    public string npc_position;
    public string npc_new_name;
    public string block_name;
    public Flowchart replace_flow;
    public Sprite new_face;
    public bool is_clickable;
}
[System.Serializable]
public class EventDataItem {
    public TreasureReward theReward;
}

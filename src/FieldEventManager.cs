/*
 * Spawns the assigned field scene under this object, starts its flowchart block and shows its name
 * and text in the UI; without a CurrentScene nothing happens.
 */
using UnityEngine;
using Fungus;
using DG.Tweening;
using UnityEngine.UI;


public class FieldEventManager : MonoBehaviour
{
    public FieldScene CurrentScene;
    public FieldScene LoadedScene;

    public Text eventText;
    public Text eventName;

    public void MakeEvent()
    {
        if (CurrentScene)
        {
            LoadedScene = Instantiate(CurrentScene.gameObject, gameObject.transform).GetComponent<FieldScene>();

            LoadedScene.ExecuteFieldScene();

            eventName.text = LoadedScene.NameOfEvent;
            eventText.text = LoadedScene.TextOfEvent;
        }
    }
}

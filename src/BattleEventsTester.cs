/*
 * Lets a tester pick any battle-type EventObject in the scene from a dropdown and trigger it. Show
 * rescans the scene and refills the dropdown before revealing the view, so dropdown indices line
 * up with the eventObjects list. OnSelectEvent stores the chosen index, and StartBattle calls
 * CallYes on that object and hides the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BattleEventsTester : MonoBehaviour
{
    public Dropdown dropdown;
    public GameObject view;

    private List<EventObject> eventObjects = new List<EventObject>();
    private int currentIdex;

    public void Show()
    {
        FindAllBattleEventObjects();
        FillDropdown();
        view.SetActive(true);
    }

    public void Hide()
    {
        view.SetActive(false);
    }

    private void FindAllBattleEventObjects()
    {
        var allEvets = FindObjectsOfType<EventObject>();

        eventObjects.Clear();
        eventObjects.AddRange(allEvets.Where(x => x.eventObjectType == EventObjectType.Battle));
    }

    private void FillDropdown()
    {
        dropdown.ClearOptions();
        dropdown.AddOptions(eventObjects.Select(x => x.name).ToList());
    }
    public void OnSelectEvent(Int32 index)
    {
        currentIdex = index;
    }

    public void StartBattle()
    {
        // With an empty list, 0 < 0 fails, so nothing is triggered and the view stays open.
        if(currentIdex < eventObjects.Count)
        {
            eventObjects[currentIdex].CallYes();

            Hide();
        }
    }
}

/*
 * Holds a poolArray of GameObjects. AddToPool and AllClear have empty bodies, and ClearIt waits
 * one frame then ends, so none of them change the list.
 */
using System.Collections;
using System.Collections.Generic;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomPoolController : MonoBehaviour {

    public List<GameObject> poolArray = new List<GameObject>();

    public void AddToPool(GameObject add_this)
    {
    }

    public IEnumerator ClearIt()
    {
        yield return null;

    }

    public void AllClear() {
    }
}

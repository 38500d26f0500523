/*
 * Data asset adding its own tag string and a default QuestState to inherited fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest : GameDataBase{
    public string tag;
    public QuestState defaultState;
}

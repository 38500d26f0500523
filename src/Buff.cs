/*
 * Defines a buff as a ScriptableObject asset: how many turns it lasts, the turn stage it acts on,
 * its targets, a list of parameter changes, dispel rules and the effect to spawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Buff : ScriptableObject 
{

    public string name;
    public Sprite icon;
    public string descritpion;

    public int turns;

    public TurnStage actsOn;

    public List<BuffChangeParam> changeParam;

    public TargetSelection targets;

    public bool isConstant;
    public bool canBeDispelled;
    public BodyPart targetBodyPart;
    public GameObject effectBuff;
    public float effectTiming; //0 - 1, when the FX should spawn
    public Vector3 offsetPosition;

}

/// <summary>
/// Serializable so each parameter and value pair can be edited inline in a buff's changeParam list.
/// </summary>
[Serializable]
public class BuffChangeParam
{


    public CharacterParams paramName;
    public float value;



}

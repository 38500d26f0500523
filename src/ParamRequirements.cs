/*
 * Serializable pair of one character parameter and a number.
 */
using System;

[Serializable]
public class ParamRequirements
{
    public CharacterParams paramName;
    public float paramValue;
}

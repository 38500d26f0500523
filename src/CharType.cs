/*
 * Three character types numbered zero to two, with Ally at zero.
 */
using UnityEngine;

public enum CharType
{
	Ally = 0,
	Fraction,
	World
}

/*
 * Test tool that reads an animation ID and a stance from two input fields and sends both values to
 * every listed Animator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AnimCheckerScript : MonoBehaviour
{
    public InputField id_Field;
    public InputField stance_Field;
    public int AnimID;
    public int Stance;
    public List<Animator> Actors = new List<Animator>();
    public void LaunchAnim()
    {
        // When the text does not parse, TryParse writes 0, so "abc" sets AnimID to 0.
        int.TryParse(id_Field.text, out AnimID);
        int.TryParse(stance_Field.text, out Stance);
        foreach (Animator item in Actors)
        {
            item.SetInteger("Stance", Stance);
            item.SetInteger("AnimID", AnimID);
        }
    }
}

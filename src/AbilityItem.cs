using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A source of actions (weapon, device, magic, skill) as the action pad shows it.
/// </summary>
public class AbilityItem : MonoBehaviour
{
    public List<ActionItem> actionItems = new List<ActionItem>();
}

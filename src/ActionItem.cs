using System;

/// <summary>
/// One action offered by an AbilityItem.
/// </summary>
[Serializable]
public class ActionItem
{
}

using System;

/// <summary>
/// One fighter of an encounter (HeroesContainer.heroes). Grind zones replace the character with a
/// regenerated copy before the battle starts.
/// </summary>
[Serializable]
public class HeroContainer
{
    public Character character;
}

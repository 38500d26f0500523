using UnityEngine;

/// <summary>
/// One of the three team places of the crew screen (RinTeamManager.in_team_slots). Its member is
/// shown by the linked card (linkedUCS.innerChar, empty = null), which links back through its
/// linkedITS so its Remove button clears this place.
/// </summary>
public class InTeamSlot : MonoBehaviour
{
    public UltimateCharSlot linkedUCS;

    /// <summary>
    /// Puts the character in this place, then saves the team tags and rebuilds the crew screen,
    /// as RinTeamManager.AddTeamCharacter does.
    /// </summary>
    public void Install(Character character)
    {
        linkedUCS.innerChar = character;
        linkedUCS.UpdateChar();
        gameObject.SetActive(true);
        RinTeamManager.Instance.ComplexUpdate();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "Talk to this crew member?" window: name, portrait and current relation, filled by
/// WorldManager.ShowConfirmationWindow; its buttons call WorldManager.ConfirmChat and
/// CancelConfirmationWin.
/// </summary>
public class NpcWinRelations : MonoBehaviour
{
    public Text charName;
    public Image pickedCharacterIcon;
    public Text currentRelationValue;
}

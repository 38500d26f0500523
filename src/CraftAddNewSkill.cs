using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill picker of the crafting screen. OpenBook lists the actions the current weapon allows as
/// picker entries (CraftSkillSlot rows whose ButtonSetSkill puts the action into slotToPut).
/// </summary>
public class CraftAddNewSkill : MonoBehaviour
{
    /// <summary>
    /// The crafting slot being edited; set by CraftSkillSlot.OpenSkillBook.
    /// </summary>
    public static CraftSkillSlot slotToPut;

    public LittleHelperWin TheLittleHelper;
    public Text theResReqs;

    public GameObject entryPrefab;
    public Transform entriesParent;

    List<GameObject> entries = new List<GameObject>();

    public void OpenBook()
    {
        for (int i = 0; i < entries.Count; i++)
        {
            Destroy(entries[i]);
        }
        entries.Clear();

        Weapon weapon = CraftWeapons.Instance.currentPref.GetComponent<CraftInfo>().weaponSource;
        List<HeroDataModel.Action> actions = NewItemManager.Instance.GetAvailableActionsForItem(weapon.ItemActionTypes);

        for (int i = 0; i < actions.Count; i++)
        {
            GameObject entry = Instantiate(entryPrefab, entriesParent);
            entry.GetComponent<CraftSkillSlot>().SetSkill(actions[i]);
            entries.Add(entry);
        }
    }

    /// <summary>
    /// Closes the picker and recounts the costs, which SetSkill leaves to the next refresh.
    /// </summary>
    public void CloseBook()
    {
        gameObject.SetActive(false);
        CraftWeapons.Instance.RefreshResData();
    }
}

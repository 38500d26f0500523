/*
 * Keeps quests as data records in SaveLoad.Instance.AllQuests and judges their progress against
 * live save data. CreateQuest copies a template, stamps the day it was taken and a baseline count
 * from GetQuestInt, so counted quests complete once the count has risen by qInt.
 * CheckQuestCondition and questCompleted apply that test. LoadThis rebuilds the panel by
 * destroying old rows, instantiating one row per taken quest and showing the first. The equipment
 * and character helpers search the player slots held by eMachine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static QuestManager Instance;

    public Sprite DoneIcon;

    public Sprite UndoneIcon;

    public Transform QuestRoot;

    public NewQuestItem QuestPrefab;

    public UnityEngine.UI.Text QuestCountText;

    private int questCount;

    public NewQuestItem WhereToShow;

    /// <summary>
    /// Rows currently in the panel; ClearData destroys them before each rebuild.
    /// </summary>
    private List<NewQuestItem> createdQuests = new List<NewQuestItem>();

    /// <summary>
    /// Templates looked up by id in AddQuickQuest; CreateQuest copies them rather than adding them
    /// directly.
    /// </summary>
    public List<QuestItemDataNew> QuickQuests = new List<QuestItemDataNew>();

    /// <summary>
    /// When false, completed quests are left out of the panel.
    /// </summary>
    public bool showCompleted = true;

    public void LoadThis()
    {
        UltimateMenuController.Instance.ClosePanels();
        base.gameObject.SetActive(true);
        CreateAllQuestData();
    }

    public void AddQuickQuest(string nameX)
    {
        // Every matching template is passed on, but CreateQuest skips ids already in AllQuests, so
        // duplicate ids in this list still add only one quest.
        foreach (QuestItemDataNew current in QuickQuests)
        {
            if (current.id_name == nameX)
            {
                CreateQuest(current);
            }
        }
    }

    public static void CreateQuest(QuestItemDataNew newQuest)
    {
        // Keeps ids unique in AllQuests; the lookups by id below stop at the first match.
        if (QuestExists(newQuest.id_name))
        {
            Debug.Log("Quest " + newQuest.id_name + " already exists.");
            return;
        }

        // Building a new record leaves the template's own flags untouched, so the same template
        // can be used again.
        QuestItemDataNew questCopy = new QuestItemDataNew();
        questCopy.id_name = newQuest.id_name;
        questCopy.description = newQuest.description;
        questCopy.the_name = newQuest.the_name;
        questCopy.q_owner = newQuest.q_owner;
        questCopy.qCondition = newQuest.qCondition;
        questCopy.qInt = newQuest.qInt;
        questCopy.gotQuest = true;
        questCopy.isCompleted = false;
        questCopy.rewardGiven = false;
        questCopy.qType = newQuest.qType;
        questCopy.GotQuestAtDay = SaveLoad.Days;
        questCopy.DaysToExpire = newQuest.DaysToExpire;
        // A template q_was_at of -1 means counting from zero, so progress made before taking the
        // quest counts. Otherwise the baseline is the current count. Example: with 4 kills logged
        // and qInt 3, a -1 baseline completes at 3 kills total, while a taken baseline of 4
        // completes at 7.
        if (newQuest.q_was_at == -1)
        {
            questCopy.q_was_at = 0;
        }
        else
        {
            questCopy.q_was_at = GetQuestInt(questCopy);
        }
        SaveLoad.Instance.AllQuests.Add(questCopy);
    }

    public static bool CheckQuestCondition(QuestItemDataNew theQuest)
    {
        // The four counted types complete when q_was_at plus qInt is at most the current count;
        // for example, q_was_at 2 and qInt 5 complete at a count of 7. STRIGGER checks the global
        // trigger named by qCondition. EQUIPMENT needs an item tagged qCondition with at least
        // qInt stars, and CHARACTER needs a player character of that type. Any other type returns
        // false.
        switch (theQuest.qType)
        {
            case questConditionType.BLUEPRINT:
                if (theQuest.q_was_at + theQuest.qInt <= GetQuestInt(theQuest))
                {
                    return true;
                }
                break;
            case questConditionType.KILLS:
                if (theQuest.q_was_at + theQuest.qInt <= GetQuestInt(theQuest))
                {
                    return true;
                }
                break;
            case questConditionType.SNUM:
                if (theQuest.q_was_at + theQuest.qInt <= GetQuestInt(theQuest))
                {
                    return true;
                }
                break;
            case questConditionType.RESOURCE:
                if (theQuest.q_was_at + theQuest.qInt <= GetQuestInt(theQuest))
                {
                    return true;
                }
                break;
            case questConditionType.STRIGGER:
                return WorldManager.Instance.CheckGlobalStrigger(theQuest.qCondition);
            case questConditionType.EQUIPMENT:
                return CheckEquipment(theQuest.qCondition, theQuest.qInt);
            case questConditionType.CHARACTER:
                if (GetCharacter(theQuest.qCondition) != null)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Searches weapon, then device, then magic slots, and blanks the name and tag of the first
    /// match before returning. A matching weapon is taken even if a device also matches, and at
    /// most one item is cleared per call.
    /// </summary>
    public static bool TakeWeaponFromPlayer(string eName, int starz)
    {
        foreach (Weapon weapon in eMachine.Instance.standartWaeponSlots_Player)
        {
            if (weapon.referal_tag == eName && weapon.starz >= starz)
            {
                weapon.name = string.Empty;
                weapon.referal_tag = string.Empty;
                return true;
            }
        }
        foreach (Device device in eMachine.Instance.standartDeviceSlots_Player)
        {
            if (device.referal_tag == eName && device.starz >= starz)
            {
                device.name = string.Empty;
                device.referal_tag = string.Empty;
                return true;
            }
        }
        foreach (Magic magic in eMachine.Instance.standartMagicSlots_Player)
        {
            if (magic.referal_tag == eName && magic.starz >= starz)
            {
                magic.name = string.Empty;
                magic.referal_tag = string.Empty;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search and order as TakeWeaponFromPlayer, but changes nothing.
    /// </summary>
    public static bool CheckEquipment(string eName, int starz)
    {
        foreach (Weapon weapon in eMachine.Instance.standartWaeponSlots_Player)
        {
            if (weapon.referal_tag == eName && weapon.starz >= starz)
            {
                return true;
            }
        }
        foreach (Device device in eMachine.Instance.standartDeviceSlots_Player)
        {
            if (device.referal_tag == eName && device.starz >= starz)
            {
                return true;
            }
        }
        foreach (Magic magic in eMachine.Instance.standartMagicSlots_Player)
        {
            if (magic.referal_tag == eName && magic.starz >= starz)
            {
                return true;
            }
        }
        return false;
    }

    public static Character GetCharacter(string char_type)
    {
        List<Character> matches = new List<Character>();
        foreach (Character charSlot in eMachine.Instance.charSlots_Player)
        {
            if (charSlot.char_ref == char_type)
            {
                matches.Add(charSlot);
            }
        }
        if (matches.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so any of the matches can be
            // picked; callers in this class only test the result for null.
            int index = UnityEngine.Random.Range(0, matches.Count);
            return matches[index];
        }
        return null;
    }

    /// <summary>
    /// Returns the current count for a counted quest, with qCondition as the id looked up in
    /// blueprints, sNums or kills. It returns 0 when that id is absent and -1 for types without a
    /// count.
    /// </summary>
    public static int GetQuestInt(QuestItemDataNew theQuest)
    {
        switch (theQuest.qType)
        {
            case questConditionType.BLUEPRINT:
                foreach (sNum blueprint in SaveLoad.Instance.Blueprints)
                {
                    if (blueprint.sNumID == theQuest.qCondition)
                    {
                        return blueprint.sNumAmount;
                    }
                }
                break;
            case questConditionType.SNUM:
                foreach (sNum sNum in SaveLoad.Instance.sNums)
                {
                    if (sNum.sNumID == theQuest.qCondition)
                    {
                        return sNum.sNumAmount;
                    }
                }
                break;
            case questConditionType.RESOURCE:
                {
                    int resourceIndex = 0;
                    // For RESOURCE, qCondition holds an index. If it does not parse, TryParse
                    // leaves 0, so resource 0 is read. The index must lie within
                    // allResourcesSaved.
                    int.TryParse(theQuest.qCondition, out resourceIndex);
                    return SaveLoad.Instance.allResourcesSaved[resourceIndex];
                }
            case questConditionType.KILLS:
                foreach (sNum kill in SaveLoad.Instance.Kills)
                {
                    if (kill.sNumID == theQuest.qCondition)
                    {
                        return kill.sNumAmount;
                    }
                }
                break;
            default:
                return -1;
        }
        return 0;
    }

    public static bool QuestExists(string quest_id)
    {
        foreach (QuestItemDataNew allQuest in SaveLoad.Instance.AllQuests)
        {
            if (allQuest.id_name == quest_id)
            {
                return true;
            }
        }
        return false;
    }

    private void CreateAllQuestData()
    {
        // Clearing before instantiating, and picking the first row afterwards, keeps the detail
        // view in step with the new rows.
        ClearData();
        foreach (QuestItemDataNew allQuest in SaveLoad.Instance.AllQuests)
        {
            // Only taken quests appear, and completed ones only when showCompleted is true.
            if (allQuest.gotQuest && (!allQuest.isCompleted || showCompleted))
            {
                NewQuestItem newQuestItem = UnityEngine.Object.Instantiate(QuestPrefab, QuestRoot);
                newQuestItem.CreateQuestFromData(allQuest);
                createdQuests.Add(newQuestItem);
            }
        }
        PickFirstQuest();
    }

    private void PickFirstQuest()
    {
        // Without a detail view the rows are still built, but nothing is shown in detail.
        if (WhereToShow == null)
        {
            return;
        }
        if (createdQuests.Count > 0)
        {
            createdQuests[0].ShowThisItem();
            WhereToShow.gameObject.SetActive(true);
        }
        else
        {
            WhereToShow.gameObject.SetActive(false);
        }
    }

    private void ClearData()
    {
        foreach (NewQuestItem current in createdQuests)
        {
            UnityEngine.Object.Destroy(current.gameObject);
        }
        createdQuests.Clear();
    }

    private void Start()
    {
        Instance = this;
    }

    public void AddNewQuest(QuestItemDataNew qItem)
    {
        // The same id check runs again inside CreateQuest.
        if (!gotQuest(qItem.id_name))
        {
            CreateQuest(qItem);
        }
    }

    private bool gotQuest(string quest_id)
    {
        foreach (QuestItemDataNew allQuest in SaveLoad.Instance.AllQuests)
        {
            if (allQuest.id_name == quest_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the stored flag is set or the live condition holds; this does not write
    /// isCompleted. An unknown id returns false.
    /// </summary>
    public static bool questCompleted(string quest_id)
    {
        foreach (QuestItemDataNew allQuest in SaveLoad.Instance.AllQuests)
        {
            if (allQuest.id_name == quest_id)
            {
                if (allQuest.isCompleted)
                {
                    return true;
                }
                if (CheckQuestCondition(allQuest))
                {
                    return true;
                }
                return false;
            }
        }
        return false;
    }
}

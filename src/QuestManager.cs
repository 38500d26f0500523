using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    public static QuestManager Instance;

    public Sprite DoneIcon;

    public Sprite UndoneIcon;

    public Transform QuestRoot;

    public NewQuestItem QuestPrefab;

    public UnityEngine.UI.Text QuestCountText;

    private int questCount;

    public NewQuestItem WhereToShow;

    private List<NewQuestItem> createdQuests = new List<NewQuestItem>();

    public List<QuestItemDataNew> QuickQuests = new List<QuestItemDataNew>();

    public bool showCompleted = true;

    public void LoadThis()
    {
        UltimateMenuController.Instance.ClosePanels();
        base.gameObject.SetActive(true);
        CreateAllQuestData();
    }

    public void AddQuickQuest(string nameX)
    {
        List<QuestItemDataNew>.Enumerator enumerator = QuickQuests.GetEnumerator();
        while (enumerator.MoveNext())
        {
            QuestItemDataNew current = enumerator.Current;
            if (current.id_name == nameX)
            {
                CreateQuest(current);
            }
        }
    }

    public static void CreateQuest(QuestItemDataNew newQuest)
    {
        if (QuestExists(newQuest.id_name))
        {
            Debug.Log("Quest " + newQuest.id_name + " already exists.");
            return;
        }

        QuestItemDataNew newQuest2 = new QuestItemDataNew();
        newQuest2.id_name = newQuest.id_name;
        newQuest2.description = newQuest.description;
        newQuest2.the_name = newQuest.the_name;
        newQuest2.q_owner = newQuest.q_owner;
        newQuest2.qCondition = newQuest.qCondition;
        newQuest2.qInt = newQuest.qInt;
        newQuest2.gotQuest = true;
        newQuest2.isCompleted = false;
        newQuest2.rewardGiven = false;
        newQuest2.qType = newQuest.qType;
        newQuest2.GotQuestAtDay = SaveLoad.Days;
        newQuest2.DaysToExpire = newQuest.DaysToExpire;
        if (newQuest.q_was_at == -1)
        {
            newQuest2.q_was_at = 0;
        }
        else
        {
            newQuest2.q_was_at = GetQuestInt(newQuest2);
        }
        SaveLoad.Instance.AllQuests.Add(newQuest2);
    }

    public static bool CheckQuestCondition(QuestItemDataNew theQuest)
    {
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

    public static bool TakeWeaponFromPlayer(string eName, int starz)
    {
        foreach (Weapon item in eMachine.Instance.standartWaeponSlots_Player)
        {
            if (item.referal_tag == eName && item.starz >= starz)
            {
                item.name = string.Empty;
                item.referal_tag = string.Empty;
                return true;
            }
        }
        foreach (Device item2 in eMachine.Instance.standartDeviceSlots_Player)
        {
            if (item2.referal_tag == eName && item2.starz >= starz)
            {
                item2.name = string.Empty;
                item2.referal_tag = string.Empty;
                return true;
            }
        }
        foreach (Magic item3 in eMachine.Instance.standartMagicSlots_Player)
        {
            if (item3.referal_tag == eName && item3.starz >= starz)
            {
                item3.name = string.Empty;
                item3.referal_tag = string.Empty;
                return true;
            }
        }
        return false;
    }

    public static bool CheckEquipment(string eName, int starz)
    {
        foreach (Weapon item in eMachine.Instance.standartWaeponSlots_Player)
        {
            if (item.referal_tag == eName && item.starz >= starz)
            {
                return true;
            }
        }
        foreach (Device item2 in eMachine.Instance.standartDeviceSlots_Player)
        {
            if (item2.referal_tag == eName && item2.starz >= starz)
            {
                return true;
            }
        }
        foreach (Magic item3 in eMachine.Instance.standartMagicSlots_Player)
        {
            if (item3.referal_tag == eName && item3.starz >= starz)
            {
                return true;
            }
        }
        return false;
    }

    public static Character GetCharacter(string char_type)
    {
        List<Character> list = new List<Character>();
        foreach (Character charSlot in eMachine.Instance.charSlots_Player)
        {
            if (charSlot.char_ref == char_type)
            {
                list.Add(charSlot);
            }
        }
        if (list.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            return list[index];
        }
        return null;
    }

    public static int GetQuestInt(QuestItemDataNew theQuest)
    {
        questConditionType questConditionType = theQuest.qType;
        switch (questConditionType)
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
                    int result = 0;
                    int.TryParse(theQuest.qCondition, out result);
                    return SaveLoad.Instance.allResourcesSaved[result];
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
        ClearData();
        foreach (QuestItemDataNew allQuest in SaveLoad.Instance.AllQuests)
        {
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
        List<NewQuestItem>.Enumerator enumerator = createdQuests.GetEnumerator();
        while (enumerator.MoveNext())
        {
            NewQuestItem current = enumerator.Current;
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

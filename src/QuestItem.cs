/*
 * A quest row that stores one quest's fields and displays its progress. GiveThisQuest marks the
 * quest as taken and records the starting condition count. UpdateSlot calls CheckConditions, which
 * re-reads the count into q_nums and marks the quest complete once it reaches q_need. It then
 * shows either the done marker or the progress text, or hides the row when the quest is not taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestItem : MonoBehaviour
{
    public string id_name;

    public string the_name;

    public string description;

    public int r_nums;

    public int icon_index;

    public bool gotQuest;

    public bool isCompleted;

    public bool rewardGiven;

    public string qCondition;

    public int q_nums;

    public int q_need;

    public int q_was_at;

    public Text name_text;

    public Text num_text;

    public GameObject q_status;

    public Sprite icon_reward;

    public void GiveThisQuest()
    {
        gotQuest = true;
        isCompleted = false;
        rewardGiven = false;
        q_was_at = GetConditionNum();
    }

    public int GetConditionNum()
    {
        QuestManager quests = KOI.Instance.quests;
        int result = 0;
        if (qCondition != null)
        {
            if (qCondition == "bandit_hunt")
            {
                return result;
            }
            if (qCondition == "bandit_boss")
            {
                return result;
            }
        }
        return result;
    }

    public void CheckConditions()
    {
        q_nums = GetConditionNum();
        // Completion is only ever switched on here; only GiveThisQuest clears it.
        if (q_nums >= q_need)
        {
            isCompleted = true;
        }
    }

    public void UpdateSlot()
    {
        if (gotQuest)
        {
            CheckConditions();
            base.gameObject.SetActive(true);
            name_text.text = the_name;
            if (isCompleted)
            {
                q_status.SetActive(true);
                num_text.text = string.Empty;
            }
            else
            {
                q_status.SetActive(false);
                // Example: 3 of 5 shows as "3/5".
                num_text.text = q_nums + "/" + q_need;
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }
}

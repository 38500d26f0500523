using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A quest-log row made from a saved quest (QuestItemDataNew), the newer form of QuestItem. The
/// same component on QuestManager.WhereToShow is the detail panel: ShowThisItem (a row's button)
/// fills it with this row's quest. Texts that a layout leaves unassigned are skipped.
/// </summary>
public class NewQuestItem : MonoBehaviour
{
    public QuestItemDataNew questData;

    public Text name_text;
    public Text num_text;
    public Text description_text;
    public Text owner_text;
    public GameObject q_status;

    /// <summary>
    /// A completed quest shows its done marker; an open counted quest (SNUM, BLUEPRINT, KILLS,
    /// RESOURCE) shows its progress, e.g. "2/5".
    /// </summary>
    public void CreateQuestFromData(QuestItemDataNew data)
    {
        questData = data;
        bool done = data.isCompleted || QuestManager.CheckQuestCondition(data);

        if (name_text != null)
        {
            name_text.text = data.the_name;
        }
        if (description_text != null)
        {
            description_text.text = data.description;
        }
        if (owner_text != null)
        {
            owner_text.text = data.q_owner;
        }
        if (q_status != null)
        {
            q_status.SetActive(done);
        }
        if (num_text != null)
        {
            num_text.text = done ? string.Empty : Progress(data);
        }
    }

    public void ShowThisItem()
    {
        QuestManager.Instance.WhereToShow.CreateQuestFromData(questData);
        QuestManager.Instance.WhereToShow.gameObject.SetActive(true);
    }

    string Progress(QuestItemDataNew data)
    {
        switch (data.qType)
        {
            case questConditionType.SNUM:
            case questConditionType.BLUEPRINT:
            case questConditionType.KILLS:
            case questConditionType.RESOURCE:
                int got = Mathf.Max(0, QuestManager.GetQuestInt(data) - data.q_was_at);
                return got + "/" + data.qInt;
        }
        return string.Empty;
    }
}

/*
 * Fills an item details panel. One Init overload resets the fields to a blank state with a
 * placeholder icon. The other shows an item's icon, name, optional price, description and up to
 * six action names. The item shown last is kept so that ShowSkillInfo can later fill the skill
 * description for one of its actions by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvItemInfo : MonoBehaviour
{
    public Image icon;
    public Text name;
    public Text level;
    public Image skillBar;
    public Text textSkill;
    public Text textItemDescript;

    public Text[] skillsName;
    public Text textSkillDescript;

    public Text price;

    /// <summary>
    /// Item shown by the last Init call. The blank Init sets it to null, and ShowSkillInfo then
    /// does nothing.
    /// </summary>
    ItemBase m_TempItem = null;

    public void Init(Sprite emptyIcon)
    {
        m_TempItem = null;

        icon.sprite = emptyIcon;

        name.text = string.Empty;
        // Level, skill bar and skill text are written only here. The item overload leaves them as
        // they were.
        level.text = string.Empty;
        skillBar.fillAmount = 0;
        textSkill.text = "0/0";
        textItemDescript.text = string.Empty;

        // Reads six entries, so skillsName needs at least six elements.
        for (int i = 0; i < 6; i++)
        {
            skillsName[i].text = string.Empty;
        }

        textSkillDescript.text = string.Empty;
    }

    public void Init(ItemBase item)
    {
        m_TempItem = item;

        icon.sprite = item.icon;

        name.text = item.name;

        if (price != null)
        {
            price.text = "Price: " + item.cost;
        }

        textItemDescript.text = item.description;

        // Each of the six slots shows a name only if the item has an action at that index and that
        // action is open. For example, with three actions where the second is closed, slots 0 and
        // 2 show names and slots 1, 3, 4 and 5 are hidden.
        if (item.actions.Count > 0)
        {
            for (int i = 0; i < 6; i++)
            {
                if (item.actions != null && i <= item.actions.Count - 1)
                {
                    if (item.actions[i].isOpen)
                    {
                        skillsName[i].gameObject.transform.parent.gameObject.SetActive(true);
                        skillsName[i].text = item.actions[i].Name;
                    }
                    else
                    {
                        skillsName[i].gameObject.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    skillsName[i].gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no actions, every slot is hidden and its text cleared, using the array's own
            // length rather than six.
            for (int i = 0; i < skillsName.Length; i++)
            {
                skillsName[i].gameObject.transform.parent.gameObject.SetActive(false);
                skillsName[i].text = string.Empty;
            }
        }

        // Clears any skill description left over from the previous item.
        textSkillDescript.text = string.Empty;
    }

    public void ShowSkillInfo(int index)
    {
        if (m_TempItem == null)
        {
            return;
        }

        // Indexes past the last action are ignored; for example, index 4 with three actions
        // returns here.
        if (index > m_TempItem.actions.Count - 1)
        {
            return;
        }

        if (m_TempItem.actions[index].isOpen)
        {
            textSkillDescript.text = GetGenDescription(m_TempItem.actions[index]);
        }
        else
        {
            // A closed action shows only its needLevel number as text.
            textSkillDescript.text = string.Empty + m_TempItem.actions[index].needLevel;
        }
    }

    public string GetGenDescription(HeroDataModel.Action action)
    {
        return action.GetGenDescription();
    }
}

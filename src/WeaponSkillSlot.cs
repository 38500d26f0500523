/*
 * Shows help for this slot's weapon action through the info pane's helper, and does nothing while
 * no action is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSkillSlot : MonoBehaviour
{
    public Text skill_name;
    public HeroDataModel.Action actionIn;

    public void ShowHelpSkill()
    {
        if (actionIn != null)
        {
            CharSingleInfo.Instance.helper.ShowTheAction(actionIn);
        }
    }
}

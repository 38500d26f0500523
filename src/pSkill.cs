/*
 * Holds one skill action for a list entry, showing its name and sending it to the character info
 * helper on request. The null check skips the help until SetSkill has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class pSkill : MonoBehaviour
{
    public UnityEngine.UI.Text skill_name;

    public HeroDataModel.Action skill_action;

    public void SetSkill(HeroDataModel.Action theAction)
    {
        skill_action = theAction;
        skill_name.text = theAction.Name;
    }

    public void ShowHelpSkill()
    {
        if (skill_action != null)
        {
            CharSingleInfo.Instance.helper.ShowTheAction(skill_action);
        }
    }
}

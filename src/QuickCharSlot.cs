/*
 * Shows one player character in a roster list and lets it join the team. CharUpdate redraws the
 * stars, icon, names and rank, then sets a state. A downed character gets the down color and no
 * button. Otherwise the slot shows IN if any team slot already holds a character with the same
 * tag, or ADD if none does. AddToTeam installs the character in the first empty team slot.
 * CharInstal must run first, since everything else reads c_implanted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuickCharSlot : MonoBehaviour
{
    public List<UnityEngine.UI.Image> star_icons = new List<UnityEngine.UI.Image>();

    public UnityEngine.UI.Image char_icon;

    public UnityEngine.UI.Text char_name;

    public UnityEngine.UI.Text char_name_copy;

    public UnityEngine.UI.Text rank;

    public UnityEngine.UI.Button set_button;

    public UnityEngine.UI.Text btn_text;

    public UnityEngine.UI.Image background;

    public Sprite starYES;

    public Sprite starNO;

    public Color c_selected;

    public Color c_normal;

    public Color c_down;

    /// <summary>
    /// Set in CharUpdate's non-down branch and read by AddToTeam to block adding the same character
    /// twice.
    /// </summary>
    private bool isSelected;

    public GameObject isDownIcon;

    public UnityEngine.UI.Button fire;

    public Character c_implanted;

    public string quick_tag;

    public void CharInstal(Character installer)
    {
        c_implanted = installer;
        CharUpdate();
    }

    public void CharUpdate()
    {
        // A slot without a character is hidden.
        gameObject.SetActive(c_implanted != null);
        if (c_implanted == null)
        {
            return;
        }
        foreach (UnityEngine.UI.Image star_icon in star_icons)
        {
            // Icon i, counted from 0, is filled when i + 1 is at most starz; for example, starz 3
            // with five icons fills the first three. IndexOf returns the first occurrence, so each
            // icon must appear only once in the list.
            if (star_icons.IndexOf(star_icon) + 1 > c_implanted.starz)
            {
                star_icon.sprite = starNO;
            }
            else
            {
                star_icon.sprite = starYES;
            }
        }
        // Without an icon, the previous sprite stays in place.
        if (c_implanted.icon != null)
        {
            char_icon.sprite = c_implanted.icon;
        }
        quick_tag = c_implanted.charTag;
        char_name.text = c_implanted.name;
        char_name_copy.text = c_implanted.name;
        rank.text = c_implanted.pData.rank.ToString();
        if (c_implanted.isDown)
        {
            background.color = c_down;
            set_button.gameObject.SetActive(false);
            isDownIcon.SetActive(true);
        }
        else
        {
            isSelected = false;
            set_button.gameObject.SetActive(true);
            isDownIcon.SetActive(false);
            foreach (InTeamSlot in_team_slot in RinTeamManager.Instance.in_team_slots)
            {
                // Matching is by charTag, so any team character with the same tag marks this slot
                // as in the team.
                if (in_team_slot.linkedUCS.innerChar != null && in_team_slot.linkedUCS.innerChar.charTag == c_implanted.charTag)
                {
                    isSelected = true;
                }
            }
            if (isSelected)
            {
                background.color = c_selected;
                set_button.interactable = false;
                btn_text.text = "IN";
            }
            else
            {
                background.color = c_normal;
                set_button.interactable = true;
                btn_text.text = "ADD";
            }
        }
    }

    public void ShowDownMessage()
    {
        WorldManager.Instance.WorldErrorMessage(c_implanted.name + " needs rest.");
    }

    public void AddToTeam()
    {
        // Already-selected characters are ignored, and a full team leaves the call without effect.
        // The slot is not redrawn here, so its button changes only at the next CharUpdate.
        if (isSelected)
        {
            return;
        }
        foreach (InTeamSlot in_team_slot in RinTeamManager.Instance.in_team_slots)
        {
            if (in_team_slot.linkedUCS.innerChar == null)
            {
                in_team_slot.Install(c_implanted);
                break;
            }
        }
    }
}

/*
 * Drives the new-character form. Typing a name enables the done button, and the gender button
 * toggles between male and female. DonePressed copies the name, gender and selected element card
 * into SaveLoad's statics and saves, then rewrites a Fungus tag so the name appears in the card's
 * color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerFile : MonoBehaviour
{
    public UnityEngine.UI.InputField nameInput;

    public UnityEngine.UI.Button DoneButton;

    public UnityEngine.UI.Text genderText;

    /// <summary>
    /// Not set until GenderButtonPressed runs, so it holds the enum's default value until the first
    /// press.
    /// </summary>
    private Gender cGender;

    public List<CreateCharElemCard> elemCardList = new List<CreateCharElemCard>();

    public Fungus.Flowchart setNext;

    public CreateCharElemCard currentElement;

    public Fungus.CustomTag fungTag;

    public void LoadMe()
    {
        base.gameObject.SetActive(true);
    }

    public void NameEntered()
    {
        if (nameInput.text != string.Empty)
        {
            DoneButton.interactable = true;
        }
        else
        {
            DoneButton.interactable = false;
        }
    }

    public void GenderButtonPressed()
    {
        // Any value other than M switches to M.
        if (cGender == Gender.M)
        {
            cGender = Gender.F;
            genderText.text = "FEMALE";
        }
        else
        {
            cGender = Gender.M;
            genderText.text = "MALE";
        }
    }

    public void DonePressed()
    {
        SaveLoad.charName = nameInput.text;
        SaveLoad.charGender = cGender;
        // currentElement must be assigned before this runs, since both its element and its color
        // are read here.
        SaveLoad.charElement = currentElement.card_element;
        SaveLoad.nameTagColor = currentElement.mainColorH;
        SaveLoad.TestingPhase = 3;
        SaveLoad.NewGame = false;
        SaveLoad.Instance.Save();
        // Example: with mainColorH "ff0000" and the name "Hero", the tag replacement becomes
        // {color=#ff0000}Hero{/color}.
        fungTag.replaceTagStartWith = "{color=#" + currentElement.mainColorH + "}" + nameInput.text + "{/color}";
        fungTag.ReloadTag();
        base.gameObject.SetActive(false);
    }
}

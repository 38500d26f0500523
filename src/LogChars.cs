/*
 * Fills the log list with one entry per Character in CharacterContainer. Sub-logs one to three
 * keep only the Ally, Fraction or World types, and sub-log four, which Init opens, lists all
 * characters. Each entry is a prefab from UILogController, placed under rectListItems, pointed
 * back at this log, labelled with the character's name and stored in tempItems. Selecting an entry
 * shows the matching character's combined description and note.
 */
using UnityEngine;
using UnityEngine.UI;


public class LogChars : UILogBase
{
    public override void Init()
    {
        SelectSubLog4();
    }

    public override void SelectSubLog1()
    {
        // The base handling runs first, then entries for the filtered characters are appended.
        base.SelectSubLog1();

        Character[] items = CharacterContainer.Instance.container;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == CharType.Ally)
            {
                GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
                // worldPositionStays false makes the entry take the list's local layout.
                go.GetComponent<RectTransform>().SetParent(rectListItems, false);
                LogItem logItem = go.GetComponent<LogItem>();
                // Gives the entry this log as the target of its Action.
                logItem.log = this;
                // The character's name becomes the label, and that label text is what SelectItem
                // receives.
                logItem.itemText.text = items[i].name;

                // Entries are tracked in tempItems from the base class.
                tempItems.Add(go);
            }
        }
    }

    public override void SelectSubLog2()
    {
        base.SelectSubLog2();

        Character[] items = CharacterContainer.Instance.container;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == CharType.Fraction)
            {
                GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
                go.GetComponent<RectTransform>().SetParent(rectListItems, false);
                LogItem logItem = go.GetComponent<LogItem>();
                logItem.log = this;
                logItem.itemText.text = items[i].name;

                tempItems.Add(go);
            }
        }
    }

    public override void SelectSubLog3()
    {
        base.SelectSubLog3();

        Character[] items = CharacterContainer.Instance.container;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == CharType.World)
            {
                GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
                go.GetComponent<RectTransform>().SetParent(rectListItems, false);
                LogItem logItem = go.GetComponent<LogItem>();
                logItem.log = this;
                logItem.itemText.text = items[i].name;

                tempItems.Add(go);
            }
        }
    }

    public override void SelectSubLog4()
    {
        base.SelectSubLog4();

        Character[] items = CharacterContainer.Instance.container;

        // No type test here, so every character in the container gets an entry.
        for (int i = 0; i < items.Length; i++)
        {
            GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
            go.GetComponent<RectTransform>().SetParent(rectListItems, false);
            LogItem logItem = go.GetComponent<LogItem>();
            logItem.log = this;
            logItem.itemText.text = items[i].name;

            tempItems.Add(go);
        }
    }

    public override void SelectItem(string tag)
    {
        // The received string is the entry's label, which holds the character's name. It is passed
        // to GetCharacterByTag.
        base.SelectItem(tag);

        Character item = CharacterContainer.Instance.GetCharacterByTag(tag);
        // Fills the fields from the character's charInfoData: allDescription and allNote.
        textDescription.text = item.charInfoData.allDescription;
        textNote.text = item.charInfoData.allNote;
    }
}

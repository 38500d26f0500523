/*
 * Fills the log list with one entry per KeyItem from GameDataContainer. Sub-logs one to three keep
 * only the Quest, Ally or World key item types, and sub-log four, which Init opens, shows all of
 * them. Each entry is a UILogController prefab placed under rectListItems, pointing back at this
 * log, labelled with the item's name and recorded in tempItems. Choosing an entry looks the key
 * item up by that name and shows its description and note.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogKeyItems : UILogBase
{
    public override void Init()
    {
        SelectSubLog4();
    }


    public override void SelectSubLog1()
    {
        // Base sub-log handling comes first, then the filtered entries are created.
        base.SelectSubLog1();

        KeyItem[] items = GameDataContainer.Instance.keyItems;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == KeyItemType.Quest)
            {
                GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
                // worldPositionStays false lets the list layout place the entry.
                go.GetComponent<RectTransform>().SetParent(rectListItems, false);
                LogItem logItem = go.GetComponent<LogItem>();
                // The owning log is what the entry's Action calls.
                logItem.log = this;
                // The item's name is the label and later the lookup key in SelectItem.
                logItem.itemText.text = items[i].name;

                // Created entries are stored in the base class's tempItems.
                tempItems.Add(go);
            }
        }
    }

    public override void SelectSubLog2()
    {
        base.SelectSubLog2();

        KeyItem[] items = GameDataContainer.Instance.keyItems;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == KeyItemType.Ally)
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

        KeyItem[] items = GameDataContainer.Instance.keyItems;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == KeyItemType.World)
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

        KeyItem[] items = GameDataContainer.Instance.keyItems;

        // This sub-log has no type filter; every key item is listed.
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

    public override void SelectItem(string name)
    {
        base.SelectItem(name);

        // Fetched by the clicked label; its description and note fill the two fields.
        KeyItem item = GameDataContainer.Instance.GetKeyItem(name);
        textDescription.text = item.description;
        textNote.text = item.note;
    }
}

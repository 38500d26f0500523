/*
 * Fills the log list with one entry per Info record from GameDataContainer. Sub-logs one to three
 * keep only the Corruption, World or Fraction info types, and sub-log four, which Init opens,
 * lists every record. Each entry is a UILogController prefab under rectListItems, owned by this
 * log, labelled with the record's name and kept in tempItems. Clicking an entry sends its name to
 * SelectItem, which shows that record's description and note.
 */
using UnityEngine;
using UnityEngine.UI;


public class LogInfo : UILogBase
{
    public override void Init()
    {
        SelectSubLog4();
    }

    public override void SelectSubLog1()
    {
        // Base sub-log handling runs before new entries are added.
        base.SelectSubLog1();

        Info[] items = GameDataContainer.Instance.info;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].infoType == InfoType.Corruption)
            {
                GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
                // Parented with worldPositionStays false so the list layout positions it.
                go.GetComponent<RectTransform>().SetParent(rectListItems, false);
                LogItem logItem = go.GetComponent<LogItem>();
                // The entry calls back into this log when its Action runs.
                logItem.log = this;
                // The record's name serves as both the label and the lookup key used in
                // SelectItem.
                logItem.itemText.text = items[i].name;

                // Kept in the base class's tempItems list.
                tempItems.Add(go);
            }
        }
    }

    public override void SelectSubLog2()
    {
        base.SelectSubLog2();

        Info[] items = GameDataContainer.Instance.info;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].infoType == InfoType.World)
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

        Info[] items = GameDataContainer.Instance.info;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].infoType == InfoType.Fraction)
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

        Info[] items = GameDataContainer.Instance.info;

        // Every info record is listed here, with no type test.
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

        // Looks up the record by the clicked label and shows its description and note.
        Info item = GameDataContainer.Instance.GetInfo(name);
        textDescription.text = item.description;
        textNote.text = item.note;
    }
}

/*
 * Fills the log list with one entry per AEternum record from GameDataContainer. The first three
 * sub-logs filter by type (Aexecuters, SIC, Corruption), and the fourth, which Init opens, shows
 * every record. Each entry is a UILogController prefab placed under rectListItems, owned by this
 * log, labelled with the record's name and kept in tempItems. Clicking an entry sends that name
 * back to SelectItem, which looks the record up and shows its description and note.
 */
using UnityEngine;
using UnityEngine.UI;


public class LogAeternumSubjects : UILogBase {

    public override void Init()
    {
        SelectSubLog4();
    }

    public override void SelectSubLog1()
    {
        // The base sub-log handling runs before any entries are created.
        base.SelectSubLog1();

        AEternum[] items = GameDataContainer.Instance.aeternum;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == AeternumType.Aexecuters)
            {
                GameObject go = Instantiate(UILogController.Instance.uiLogItemPref);
                // worldPositionStays false lets the entry follow the list's layout instead of
                // keeping the prefab's world placement.
                go.GetComponent<RectTransform>().SetParent(rectListItems, false);
                LogItem logItem = go.GetComponent<LogItem>();
                // The owner reference lets the entry's Action call back into this log's
                // SelectItem.
                logItem.log = this;
                // The label text is exactly the string SelectItem later receives as its lookup
                // key.
                logItem.itemText.text = items[i].name;

                // Created entries are recorded in the base class's tempItems list.
                tempItems.Add(go);
            }
        }
    }

    public override void SelectSubLog2()
    {
        base.SelectSubLog2();

        AEternum[] items = GameDataContainer.Instance.aeternum;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == AeternumType.SIC)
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

        AEternum[] items = GameDataContainer.Instance.aeternum;

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].type == AeternumType.Corruption)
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

        AEternum[] items = GameDataContainer.Instance.aeternum;

        for (int i = 0; i < items.Length; i++)
        {
            // No type test in this sub-log: every record gets an entry.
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

        // The record is fetched by the clicked label, and its description and note fill the two
        // text fields.
        AEternum item = GameDataContainer.Instance.GetAEternum(name);
        textDescription.text = item.description;
        textNote.text = item.note;
    }
}

// The Map scene's logbook: four pages (characters, info, key items, Aeternum) and the entry row they list.
using UnityEngine;
using UnityEngine.UI;

public static partial class MapScene
{
    /// <summary>
    /// Builds the logbook under hud. The window starts hidden and holds four tab buttons, the four
    /// pages and a Close button. A row template is built under prefabs and handed to the controller
    /// as uiLogItemPref.
    /// </summary>
    static void BuildLogbook(Transform hud, Transform prefabs)
    {
        UILogController log = Ui.Add<UILogController>("Logbook", hud);
        // Created inactive, so the logbook stays closed until OpenLog is pressed.
        GameObject window = Ui.Obj("LogWindow", log.transform, false);
        // OpenLog is parented to hud, not to the window, so it stays clickable while the window is
        // hidden.
        Ui.Button("OpenLog", hud, () => window.SetActive(true), "Logbook");
        Transform w = window.transform;
        string[] tabs = { "LogChars", "LogInfo", "LogKeyItems", "LogAeternum" };
        for (int i = 0; i < tabs.Length; i++)
        {
            // The label drops the first three characters of the name, so "LogChars" shows as
            // "Chars" and "LogAeternum" as "Aeternum". The button is made with no listener, so the
            // tab's Action, added below, is its only handler.
            ButtonSelectLog tab = Ui.Button(tabs[i], w, null, tabs[i].Substring(3)).gameObject.AddComponent<ButtonSelectLog>();
            // Tab i and log.logs[i] are listed in the same order, so if either list is reordered
            // the other must be reordered to match.
            tab.index = i;
            tab.GetComponent<Button>().onClick.AddListener(tab.Action);
        }
        log.logs = new UILogBase[]
        {
            Page<LogChars>("CharsPage", w, "Allies", "Factions", "World"),
            Page<LogInfo>("InfoPage", w, "Corruption", "World", "Factions"),
            Page<LogKeyItems>("KeyItemsPage", w, "Quest", "Allies", "World"),
            Page<LogAeternumSubjects>("AeternumPage", w, "Aexecuters", "SIC", "Corruption"),
        };
        Ui.Button("CloseLog", w, () => window.SetActive(false), "Close");

        // This row is a template, not a visible entry. Its Button calls the row's own Action, and
        // NamedRow's label points at the same Text as itemText.
        LogItem entry = Ui.Add<LogItem>("Entry", prefabs);
        entry.gameObject.AddComponent<Image>();
        entry.gameObject.AddComponent<Button>().onClick.AddListener(entry.Action);
        entry.itemText = Ui.Text("itemText", entry.transform);
        entry.gameObject.AddComponent<NamedRow>().label = entry.itemText;
        log.uiLogItemPref = entry.gameObject;
    }

    /// <summary>
    /// Creates page T inactive under parent. It gets three sub-list buttons with the given
    /// captions, a fourth button labelled "All", an empty Entries child and two Text children. The
    /// Text children are written into the page's fields by name.
    /// </summary>
    static T Page<T>(string name, Transform parent, string sub1, string sub2, string sub3) where T : UILogBase
    {
        T page = Ui.Add<T>(name, parent, false);
        Transform p = page.transform;
        Ui.Button("Sub1", p, page.SelectSubLog1, sub1);
        Ui.Button("Sub2", p, page.SelectSubLog2, sub2);
        Ui.Button("Sub3", p, page.SelectSubLog3, sub3);
        Ui.Button("Sub4", p, page.SelectSubLog4, "All");
        page.rectListItems = (RectTransform)Ui.Obj("Entries", p).transform;
        // The string must match the page's field name exactly, because Ui.Set looks the field up
        // by that name.
        page.textDescription = Ui.Field<Text>(page, "textDescription");
        page.textNote = Ui.Field<Text>(page, "textNote");
        return page;
    }
}

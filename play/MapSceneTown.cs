// The Map scene's town: its menu (trade, the old pirate card shop, the old roster) and the managers those use.
using UnityEngine;
using UnityEngine.UI;

public static partial class MapScene
{
    static void BuildTown(Transform r, Transform hud, Transform prefabs, PlaceObject town, Trader trader)
    {
        GameObject menu = Ui.Obj("TownMenu", hud, false);
        Transform m = menu.transform;
        town.onAction.AddListener(() => menu.SetActive(true));
        Ui.Text("TownName", m, "Harbour town");
        BuildTrade(hud, prefabs, trader, m);

        // The card shop and the roster belong to the crew system: coins, roster slots and the character generator.
        Ui.Add<SaveLoad>("SaveLoad", r);
        RinTeamManager team = Ui.Add<RinTeamManager>("RinTeamManager", r);
        team.charCount = Ui.Field<Text>(team, "charCount");
        team.charCount.gameObject.SetActive(false);
        Ui.Add<iconMaster>("iconMaster", r);
        eGenerator gen = Ui.Add<eGenerator>("eGenerator", r);
        gen.manNames = new[] { "Hask", "Oren", "Tobin" };
        gen.femNames = new[] { "Isla", "Wren", "Yara" };
        gen.uSurnames = new[] { "Salt", "Keel", "Gull" };

        RinRinShop shop = Ui.Add<RinRinShop>("CardShop", hud, false);
        Ui.Button("PirateCards", m, () => shop.gameObject.SetActive(true), "Pirate cards");
        Transform s = shop.transform;
        shop.descHelpText = Ui.Field<Text>(shop, "descHelpText");
        shop.pGold = Ui.Field<Text>(shop, "pGold");
        shop.pTokens = Ui.Field<Text>(shop, "pTokens");
        shop.charCount = Ui.Field<Text>(shop, "charCount");
        shop.backButton = Ui.Button("ShopBack", s, () => shop.gameObject.SetActive(false), "Back");

        CardShop cards = Ui.Add<CardShop>("PirateCard", s);
        Transform c = cards.transform;
        cards.theShop = shop;
        cards.card_anim = cards.gameObject.AddComponent<Animator>();
        cards.cloneBase = new[] { Resources.Load<Character>("Map/PirateRecruit") };
        cards.splashColors = new Color32[] { Color.gray, Color.gray, Color.white, Color.cyan, Color.yellow };
        cards.buy_coins_t = Ui.Field<Text>(cards, "buy_coins_t");
        cards.buy_coins_b = Ui.Button("BuyCard", c, cards.BuyForCoins, "Buy a card");
        cards.buy_free_b = Ui.Button("FreeCard", c, cards.FreeDrawOpen, "Free card");
        cards.buy_sp_t = Ui.Field<Text>(cards, "buy_sp_t");
        cards.buy_sp_b = Ui.Button("SpCard", c, null, "Card for SP");
        Ui.Button("CardHelp", c, cards.HelpText, "?");
        cards.freeWin = Ui.Obj("FreeWin", c, false);
        Ui.Button("WatchVideo", cards.freeWin.transform, cards.DoFreeDraw, "Watch a video");
        Ui.Button("NoVideo", cards.freeWin.transform, cards.CloseFreeDraw, "Not now");
        cards.c_name = Ui.Field<Text>(cards, "c_name");
        cards.c_class = Ui.Field<Text>(cards, "c_class");
        cards.Starz = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cards.Starz[i] = Ui.Text("Star" + (i + 1), c, "*").gameObject;
            cards.Starz[i].SetActive(false);
        }
        foreach (string stat in new[] { "char_str", "char_dex", "char_per", "char_mnd", "char_cha", "char_lck", "char_tech", "char_wil", "tech_or_mag", "theStory" })
        {
            Ui.Field<Text>(cards, stat);
        }
        foreach (string art in new[] { "char_ico", "splasher", "show_stat", "show_element", "MagOrTech" })
        {
            Ui.Field<Image>(cards, art);
        }
        Ui.Button("Hire", c, cards.HireChar, "Hire");
        Ui.Button("Decline", c, cards.DeclineChar, "Decline");

        RinInvManager roster = Ui.Add<RinInvManager>("Roster", hud, false);
        Ui.Button("OldRoster", m, roster.OpenThis, "Roster");
        Transform o = roster.transform;
        roster.gameObject.AddComponent<Animator>().AddClipEvent("page_refresh", 0.2f, "PageUpdate");
        roster.char_count = Ui.Field<Text>(roster, "char_count");
        roster.current_page = Ui.Field<Text>(roster, "current_page");
        roster.the_content = Ui.Obj("RosterSlots", o).transform;
        for (int i = 0; i < 9; i++)
        {
            roster.CharList.Add(QuickSlot("Recruit" + (i + 1), roster.the_content));
        }
        Ui.Button("PagePrev", o, () => roster.ButtonNextPrev(false), "<");
        Ui.Button("PageNext", o, () => roster.ButtonNextPrev(true), ">");
        Ui.Button("RosterClose", o, () => roster.gameObject.SetActive(false), "Close");
        Ui.Button("LeaveTown", m, () => menu.SetActive(false), "Leave");
    }

    static QuickCharSlot QuickSlot(string name, Transform parent)
    {
        QuickCharSlot slot = Ui.Add<QuickCharSlot>(name, parent);
        slot.background = slot.gameObject.AddComponent<Image>();
        slot.char_icon = Ui.Field<Image>(slot, "char_icon");
        slot.char_name = Ui.Field<Text>(slot, "char_name");
        slot.char_name_copy = Ui.Field<Text>(slot, "char_name_copy");
        slot.char_name_copy.enabled = false;
        slot.rank = Ui.Field<Text>(slot, "rank");
        for (int i = 0; i < 3; i++)
        {
            slot.star_icons.Add(Ui.Add<Image>("Star" + (i + 1), slot.transform));
        }
        slot.set_button = Ui.Button("Add", slot.transform, slot.AddToTeam);
        slot.set_button.gameObject.SetActive(false);
        slot.btn_text = Ui.Text("Label", slot.set_button.transform);
        slot.isDownIcon = Ui.Obj("isDownIcon", slot.transform, false);
        return slot;
    }
}

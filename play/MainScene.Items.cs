// The main scene's equipment, the market, selling, crafting and rewards.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// BuildItems must run after BuildGameMenu and BuildTownBase, as Build orders it. It reads
    /// koi.ultimateMenu for the market and sell panels and koi.rBase.actionsPanel for the Workshop
    /// button. If either were still null, using the member or forming the method group on it would
    /// throw a NullReferenceException.
    /// </summary>
    static void BuildItems(Transform r, KOI koi, Transform prefabs)
    {
        // Passing true to GetComponentInChildren also searches inactive children, so the eMachine
        // is found under r whether or not its object is active.
        eMachine machine = r.GetComponentInChildren<eMachine>(true);
        machine.defaultWeapon = Resources.Load<Weapon>("Rin/InvPrefabs/Weapons/bare_hands");
        // These are eighteen names in six groups of three. The count lists below
        // (allResourcesSaved here, AllResCount in BuildCraft, newCraftStuff in BuildRewardWindow)
        // are built with the same length of 18.
        machine.trashItemNames = new[] { "Iron scrap", "Steel bar", "Star steel", "Feather", "Silk cord", "Wind pearl",
            "Glass lens", "Brass scope", "Eagle eye", "Ink", "Old scroll", "Sage stone", "Gear", "Spring coil", "Clockwork heart",
            "Ether dust", "Ether shard", "Ether core" };
        // Copying new int[18] into a List gives Count 18 with every entry 0. This replaces the
        // five-entry list that Build gave the SaveLoad earlier, because BuildItems runs later.
        koi.eSaveLoad.allResourcesSaved = new List<int>(new int[18]);
        // The shop prefab's instance is parented to r and is not kept in any field here.
        Object.Instantiate(Resources.Load<GameObject>("Prefabs/ItemShop"), r);
        // The reward window is built under the prefabs container and handed to WorldManager as the
        // template for its loot window.
        r.GetComponentInChildren<WorldManager>(true).recieverWindowPrefab = BuildRewardWindow(prefabs);

        UltimateMenuController menu = koi.ultimateMenu;
        // The market and the sale screen are both parented to the game menu's transform, so they
        // sit beside the crew and quest panels made in BuildGameMenu.
        SteamFastStore market = BuildMarket(menu.transform, prefabs);
        Panel(menu, market.gameObject, "Market", market.LoadThis);
        // The sale screen is stored on koi first, so the object passed to Panel on the next line
        // is the same one koi keeps.
        koi.inventoryManager = BuildSell(menu.transform, prefabs);
        Panel(menu, koi.inventoryManager.gameObject, "Sell", koi.inventoryManager.AppOpen);
        koi.craftShop = BuildCraft(r, prefabs);
        // The Workshop button joins Cabin and Grind in the town hub's actions panel and calls
        // LoadMe on the CraftWeapons screen built above.
        Ui.Button("Workshop", koi.rBase.actionsPanel.transform, koi.craftShop.LoadMe, "Workshop");
    }

    /// <summary>A list row, clickable, named at run time after the item it shows (see NamedRow).</summary>
    static T Row<T>(string name, Transform parent, string label) where T : Component
    {
        T row = Ui.Add<T>(name, parent);
        // The Image gives the row a raycast-target graphic, which the Button added next needs to
        // receive clicks over the row's area.
        row.gameObject.AddComponent<Image>();
        row.gameObject.AddComponent<Button>();
        Text text = Ui.Field<Text>(row, label);
        // label keeps the Text returned for the row's label field. For example, a row whose label
        // reads "Rusty sword" is renamed "Rusty sword" each frame.
        row.gameObject.AddComponent<NamedRow>().label = text;
        return row;
    }

    static List<WeaponSkillSlot> SkillRows(Transform parent)
    {
        List<WeaponSkillSlot> rows = new List<WeaponSkillSlot>();
        // This makes five rows named Action1 to Action5, counted from 1 to match the names. Each
        // row's click calls ShowHelpSkill on that row itself.
        for (int i = 1; i <= 5; i++)
        {
            WeaponSkillSlot row = Ui.Add<WeaponSkillSlot>("Action" + i, parent, false);
            row.skill_name = Ui.Text("skill_name", row.transform);
            row.gameObject.AddComponent<Button>().onClick.AddListener(row.ShowHelpSkill);
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>The weapon picker of the character sheet, with its stat filters.</summary>
    static WeaponEquip WeaponPicker(Transform sheet, Transform prefabs)
    {
        WeaponEquip pick = Ui.Add<WeaponEquip>("WeaponEquip", sheet, false);
        Transform p = pick.transform;
        pick.w_name_info = Ui.Text("w_name_info", p);
        pick.w_icon_type = Ui.Add<Image>("w_icon_type", p);
        pick.stat_based = Ui.Text("stat_based", p);
        pick.crafted_by = Ui.Text("crafted_by", p);
        pick.w_damage = Ui.Text("w_damage", p);
        // Each picker calls SkillRows on its own transform, so the weapon, device and magic
        // pickers get separate sets of five rows.
        pick.show_actions = SkillRows(p);
        // Each filter button calls one of the extension methods below, and each passes a fixed
        // index to SetFilter: Crafted 0, STR 1, DEX 2, PER 3, MND 4.
        pick.btnCrafted = Filter("Crafted", p, pick.Crafted);
        pick.btnStr = Filter("STR", p, pick.Str);
        pick.btnDex = Filter("DEX", p, pick.Dex);
        pick.btnPer = Filter("PER", p, pick.Per);
        pick.btnMnd = Filter("MND", p, pick.Mnd);
        pick.actions_content = Ui.Obj("Weapons", p).transform;
        // Both row templates come from WeaponRow. The crafted one differs only by its name and the
        // extra "crafted" text added next.
        pick.prefab_weapon_base = WeaponRow("WeaponRow", prefabs);
        pick.prefab_weapon_craft = WeaponRow("CraftedRow", prefabs);
        Ui.Text("crafted", pick.prefab_weapon_craft.transform, "crafted");
        Ui.Button("CloseWeapons", p, pick.CloseThis, "Close");
        return pick;
    }

    static Button Filter(string name, Transform parent, UnityEngine.Events.UnityAction click)
    {
        Button b = Ui.Button(name, parent, click, name);
        // Pointing targetGraphic at the button's own Image makes the Button's color transitions
        // tint that Image.
        b.targetGraphic = b.GetComponent<Image>();
        return b;
    }

    /// <summary>
    /// As extension methods on WeaponEquip, pick.Crafted and the others convert to UnityActions
    /// that call SetFilter with a fixed index, so the filter loop needs no lambdas.
    /// </summary>
    static void Crafted(this WeaponEquip w) { w.SetFilter(0); }
    static void Str(this WeaponEquip w) { w.SetFilter(1); }
    static void Dex(this WeaponEquip w) { w.SetFilter(2); }
    static void Per(this WeaponEquip w) { w.SetFilter(3); }
    static void Mnd(this WeaponEquip w) { w.SetFilter(4); }

    static WeaponSlotEquip WeaponRow(string name, Transform prefabs)
    {
        WeaponSlotEquip row = Row<WeaponSlotEquip>(name, prefabs, "w_name");
        row.w_icon = Ui.Add<Image>("w_icon", row.transform);
        // The click listener is bound to this template instance's ShowInfo.
        row.GetComponent<Button>().onClick.AddListener(row.ShowInfo);
        return row;
    }

    /// <summary>
    /// The device picker has the weapon picker's layout without the stat filters or the stat and
    /// damage texts. In their place it has an infoPanel object and a single device row template.
    /// </summary>
    static DeviceEquip DevicePicker(Transform sheet, Transform prefabs)
    {
        DeviceEquip pick = Ui.Add<DeviceEquip>("DeviceEquip", sheet, false);
        Transform p = pick.transform;
        pick.w_name_info = Ui.Text("w_name_info", p);
        pick.w_icon_type = Ui.Add<Image>("w_icon_type", p);
        pick.infoPanel = Ui.Obj("infoPanel", p, false);
        pick.show_actions = SkillRows(p);
        pick.actions_content = Ui.Obj("Devices", p).transform;
        DeviceSlotEquip row = Row<DeviceSlotEquip>("DeviceRow", prefabs, "w_name");
        row.w_icon = Ui.Add<Image>("w_icon", row.transform);
        row.GetComponent<Button>().onClick.AddListener(row.ShowInfo);
        pick.prefab_device_base = row;
        Ui.Button("CloseDevices", p, pick.CloseThis, "Close");
        return pick;
    }

    /// <summary>
    /// The magic picker is built like DevicePicker, with its own names and a MagicSlotEquip row
    /// template.
    /// </summary>
    static MagicEquip MagicPicker(Transform sheet, Transform prefabs)
    {
        MagicEquip pick = Ui.Add<MagicEquip>("MagicEquip", sheet, false);
        Transform p = pick.transform;
        pick.w_name_info = Ui.Text("w_name_info", p);
        pick.w_icon_type = Ui.Add<Image>("w_icon_type", p);
        pick.infoPanel = Ui.Obj("infoPanel", p, false);
        pick.show_actions = SkillRows(p);
        pick.actions_content = Ui.Obj("Magic", p).transform;
        MagicSlotEquip row = Row<MagicSlotEquip>("MagicRow", prefabs, "w_name");
        row.w_icon = Ui.Add<Image>("w_icon", row.transform);
        row.GetComponent<Button>().onClick.AddListener(row.ShowInfo);
        pick.prefab_magic_base = row;
        Ui.Button("CloseMagic", p, pick.CloseThis, "Close");
        return pick;
    }

    /// <summary>The item market: a search (one energy) rolls the stock at the end of the "Loading" clip.</summary>
    static SteamFastStore BuildMarket(Transform menu, Transform prefabs)
    {
        SteamFastStore store = Ui.Add<SteamFastStore>("MarketMenu", menu, false);
        Transform t = store.transform;
        // The Animator sits on the store's own object, so animation events from its clips reach
        // methods on components of that object, the store among them.
        store.SearchPanel = store.gameObject.AddComponent<Animator>();
        // NewDayNewTrades is passed by name as a string, so the compiler does not catch a rename
        // of that method.
        store.SearchPanel.AddClipEvent("Loading", 0.5f, "NewDayNewTrades");
        store.SearchPanel.AddExit("Loading", 1f, "Shown");
        store.SearchPanel.AddTransition("Show", false, "Idle");
        // Stock sizes come in min/max pairs per kind: one to two weapons, exactly one device and
        // exactly one magic item.
        store.MinWeapons = 1;
        store.MaxWeapons = 2;
        store.MinDevices = 1;
        store.MaxDevices = 1;
        store.MinMagic = 1;
        store.MaxMagic = 1;
        Ui.Button("Search", t, store.SearchButton, "Search (1 energy)");
        store.StoreRoot = Ui.Obj("Stock", t).transform;
        Helper("MarketHelper", t, true, false);

        ItemDescription info = Ui.Add<ItemDescription>("ItemInfo", t, false);
        info.itemName = Ui.Text("itemName", info.transform);
        info.itemIcon = Ui.Add<Image>("itemIcon", info.transform);
        info.itemPrice = Ui.Text("itemPrice", info.transform);
        info.itemDescription = Ui.Text("itemDescription", info.transform);
        // itemStarz and itemActions each get five entries, added in pairs. All the stars share the
        // name "Star", while the action texts are numbered Action1 to Action5.
        for (int i = 1; i <= 5; i++)
        {
            info.itemStarz.Add(Ui.Add<Image>("Star", info.transform));
            info.itemActions.Add(Ui.Text("Action" + i, info.transform));
        }
        store.DescriptionController = info;

        BuyItemFastStore ware = Row<BuyItemFastStore>("Ware", prefabs, "NameText");
        ware.GetComponent<Button>().onClick.AddListener(ware.ButtonShow);
        Transform w = ware.transform;
        ware.Icon = Ui.Add<Image>("Icon", w);
        ware.Price = Ui.Text("Price", w);
        ware.PriceIcon = Ui.Add<Image>("PriceIcon", w);
        for (int i = 1; i <= 5; i++)
            ware.StarImages.Add(Ui.Text("Star" + i, w, "*").gameObject.AddComponent<Image>());
        Button buy = Ui.Button("Buy", w, ware.BuyThis, "Buy");
        // The Buy button takes its name from the ware's NameText with a "Buy " prefix. A ware
        // labelled "Cutlass" names its button "Buy Cutlass", which keeps each Buy button distinct
        // among many stock rows.
        NamedRow buyName = buy.gameObject.AddComponent<NamedRow>();
        buyName.label = ware.NameText;
        buyName.prefix = "Buy ";
        store.StoreSlotPrefab = ware;
        return store;
    }

    /// <summary>The sale screen: one category of items, select some, sell them for coins (crafted ones for tokens).</summary>
    static IM_App BuildSell(Transform menu, Transform prefabs)
    {
        IM_App im = Ui.Add<IM_App>("SellMenu", menu, false);
        Transform t = im.transform;
        string[] categories = { "CatCrafted", "CatWeapons", "CatDevices", "CatMagic" };
        for (int i = 0; i < 4; i++)
        {
            // The loop variable is copied into a new local on each pass. Without the copy, every
            // lambda would share i and, after the loop, all four buttons would call SetCategI(5).
            int category = i + 1;
            // Substring(3) drops the "Cat" prefix for the caption. For example, "CatWeapons" shows
            // "Weapons" and selects category 2.
            Ui.Button(categories[i], t, () => im.SetCategI(category), categories[i].Substring(3));
        }
        im.items_count_text = Ui.Text("ItemsCount", t);
        im.item_list = Ui.Obj("Items", t).transform;
        im.total_cost_text = Ui.Text("TotalCoins", t);
        im.trade_for_tokens = Ui.Add<Image>("trade_for_tokens", t);
        Ui.Text("Label", im.trade_for_tokens.transform, "tokens:");
        im.total_tokencost_text = Ui.Text("TotalTokens", t);
        im.SellAll = Ui.Button("SellAll", t, im.SellAllSelected, "Sell selected");

        // The quick info box is an ItemDescription layout without price or description text: name,
        // icon, five stars and five action texts.
        SimpleInfo quick = Ui.Add<SimpleInfo>("QuickInfo", t, false);
        quick.itemName = Ui.Text("itemName", quick.transform);
        quick.itemIcon = Ui.Add<Image>("itemIcon", quick.transform);
        for (int i = 1; i <= 5; i++)
        {
            quick.itemStarz.Add(Ui.Add<Image>("Star", quick.transform));
            quick.itemActions.Add(Ui.Text("Action" + i, quick.transform));
        }
        im.quickInfo = quick;

        IM_Button row = Row<IM_Button>("ItemRow", prefabs, "i_name");
        // this_item and this_i_image are the Button and Image that Row put on the row object
        // itself, not on child objects.
        row.this_item = row.GetComponent<Button>();
        row.this_item.onClick.AddListener(row.ChangeSelection);
        row.this_i_image = row.GetComponent<Image>();
        row.i_cost_text = Ui.Text("i_cost_text", row.transform);
        row.Icon = Ui.Add<Image>("Icon", row.transform);
        row.CostType = Ui.Add<Image>("CostType", row.transform);
        // The "equipped" marker is deactivated on the template, so rows made from it start with
        // the marker hidden.
        row.i_equipped = Ui.Text("i_equipped", row.transform, "equipped").gameObject;
        row.i_equipped.SetActive(false);
        for (int i = 1; i <= 5; i++)
            row.Starz.Add(Ui.Add<Image>("Star", row.transform));
        // The selection tint pair is yellow for selected and white for unselected.
        row.tSelected = Color.yellow;
        row.tUnselected = Color.white;
        im.im_button_prefab = row;
        return im;
    }

    /// <summary>The weapon workshop: a recipe per blueprint, stars, skill slots and their picker, the resources it takes.</summary>
    static CraftWeapons BuildCraft(Transform r, Transform prefabs)
    {
        CraftWeapons craft = Ui.Add<CraftWeapons>("CraftScreen", r, false);
        Transform c = craft.transform;
        // The Animator on the craft object lets its "Increase" clip call UpdateDmgText by name on
        // this object's components.
        craft.dmgAnim = craft.gameObject.AddComponent<Animator>();
        craft.dmgAnim.AddClipEvent("Increase", 0f, "UpdateDmgText");
        // These are three word lists of three entries each.
        craft.ListName = new List<string> { "Old", "Grim", "Bright" };
        craft.ListName2 = new List<string> { "Sea", "Storm", "Reef" };
        craft.ListName3 = new List<string> { "biter", "cutter", "fang" };
        // The resource counts have 18 zeros, the same length as the resource lists in BuildItems
        // and BuildRewardWindow.
        craft.AllResCount = new List<int>(new int[18]);
        // Recipes are loaded from Resources/Rin/Crafts in the order cutlass, then pistol. Each
        // prefab has to carry a CraftInfo component.
        foreach (string recipe in new[] { "ForgedCutlass", "ForgedPistol" })
            craft.wPrefabs.Add(Resources.Load<GameObject>("Rin/Crafts/" + recipe).GetComponent<CraftInfo>());
        craft.thePlatform = Ui.Obj("Platform", c).transform;

        craft.lockerObj = Ui.Text("Lock", c, "Locked: you have no blueprint of this weapon.").gameObject;
        craft.lockerResObj = Ui.Obj("lockerResObj", c);
        craft.lockerIcon = Ui.Add<Image>("lockerIcon", c);
        craft.blueprintRequireIcon = Ui.Add<Image>("blueprintRequireIcon", c);
        craft.blueprintRequireText = Ui.Text("Blueprints", c);
        craft.wName = Ui.Text("wName", c);
        craft.dmgKoeffText = Ui.Text("dmgKoeffText", c);
        for (int i = 1; i <= 5; i++)
        {
            // Each pass copies the star count into its own local, so button Stars3 calls
            // SetStars(3). Without the copy, every button would pass 6.
            int stars = i;
            craft.starButtons.Add(Filter("Stars" + i, c, () => craft.SetStars(stars)));
        }
        Transform slots = Ui.Obj("Slots", c).transform;
        // This builds five slots, and only Slot1 (i == 1) is marked as the base attack. Each
        // slot's own Button opens the skill book, and its Remove button calls that slot's Clear.
        for (int i = 1; i <= 5; i++)
        {
            CraftSkillSlot slot = Ui.Add<CraftSkillSlot>("Slot" + i, slots);
            slot.isBaseAttack = i == 1;
            slot.SkillName = Ui.Text("SkillName", slot.transform);
            slot.gameObject.AddComponent<Image>();
            slot.thisSlot = slot.gameObject.AddComponent<Button>();
            slot.thisSlot.onClick.AddListener(slot.OpenSkillBook);
            slot.remBTN = Ui.Button("Remove" + i, slot.transform, slot.Clear, "Remove");
            craft.skillList.Add(slot);
        }
        craft.showHighlighter = Ui.Obj("showHighlighter", c);
        craft.resP = Ui.Obj("Resources", c).transform;
        // The resource row template is kept as a GameObject, not as its CraftResourse component.
        CraftResourse res = Ui.Add<CraftResourse>("Resource", prefabs);
        res.resName = Ui.Text("resName", res.transform);
        res.resNum = Ui.Text("resNum", res.transform);
        craft.craftResPrefab = res.gameObject;
        craft.showMoney = Ui.Text("showMoney", c);
        craft.showSP = Ui.Text("showSP", c);
        craft.DoCraft = Ui.Button("DoCraft", c, craft.GenerateTheWeapon, "Craft");
        craft.DoneWeaponName = Ui.Text("DoneWeaponName", c);
        // false steps back and true steps forward through the recipes.
        Ui.Button("PrevRecipe", c, () => craft.NextPrevWeapon(false), "<");
        Ui.Button("NextRecipe", c, () => craft.NextPrevWeapon(true), ">");
        Ui.Button("ExitCraft", c, craft.ExitCraftMode, "Leave");

        CraftAddNewSkill book = Ui.Add<CraftAddNewSkill>("SkillBook", c, false);
        book.TheLittleHelper = Helper("SkillHelp", book.transform, false, true);
        book.theResReqs = Ui.Text("theResReqs", book.transform);
        book.entriesParent = Ui.Obj("Entries", book.transform).transform;
        // Entries in the skill book use the same CraftSkillSlot type as the five slots above.
        // Their click calls ButtonSetSkill instead of OpenSkillBook.
        CraftSkillSlot entry = Row<CraftSkillSlot>("SkillEntry", prefabs, "SkillName");
        entry.GetComponent<Button>().onClick.AddListener(entry.ButtonSetSkill);
        book.entryPrefab = entry.gameObject;
        Ui.Button("CloseBook", book.transform, book.CloseBook, "Done");
        craft.addSkillWin = book;
        return craft;
    }

    /// <summary>The loot window (WorldManager.recieverWindowPrefab): materials, weapons, S-stones, key item, money.</summary>
    static RecieverWindow BuildRewardWindow(Transform prefabs)
    {
        // The window is created under prefabs. BuildItems hands it to WorldManager as the template
        // for the loot window.
        RecieverWindow win = Ui.Add<RecieverWindow>("RewardWindow", prefabs);
        Transform w = win.transform;
        win.gameObject.AddComponent<Animator>();
        win.coins_got = Ui.Text("coins_got", w);
        win.tokens_got = Ui.Text("tokens_got", w);
        win.pop_got = Ui.Text("pop_got", w);
        win.key_item_text = Ui.Text("key_item_text", w);
        win.hint_botton_text = Ui.Text("hint_botton_text", w);
        win.materials_list = Ui.Obj("Materials", w).transform;
        win.equipment_list = Ui.Obj("Equipment", w).transform;
        win.sstones_list = Ui.Obj("Stones", w).transform;
        // This is an 18-entry list of zeros, matching the 18 resource names set on eMachine in
        // BuildItems.
        win.newCraftStuff = new List<int>(new int[18]);
        win.stoneIconPrefabs = new List<Sprite> { null, null, null, null };
        Ui.Button("CloseRewards", w, win.ClostThisWindow, "OK");

        // These are three slot templates, one per reward list: materials, items and S-stones.
        win.defaultTrashSlot = Ui.Add<RecGotTrashSlot>("Material", prefabs);
        win.defaultTrashSlot.trashName = Ui.Text("trashName", win.defaultTrashSlot.transform);
        win.defaultTrashSlot.trashNum = Ui.Text("trashNum", win.defaultTrashSlot.transform);
        win.defaultItemSlot = Ui.Add<recGotItemSlot>("RewardItem", prefabs);
        win.defaultItemSlot.itemName = Ui.Text("itemName", win.defaultItemSlot.transform);
        win.defaultItemSlot.icon = Ui.Add<Image>("icon", win.defaultItemSlot.transform);
        win.defaultStonesSlot = Ui.Add<recGotStonesSlot>("StoneReward", prefabs);
        win.defaultStonesSlot.icon = Ui.Add<Image>("icon", win.defaultStonesSlot.transform);
        win.defaultStonesSlot.qnum_text = Ui.Text("S-stones", win.defaultStonesSlot.transform);
        return win;
    }
}

// Nothing is drawn here, so rows the game fills at run time would all carry their prefab's name: a row is
// named after the label it shows (plus a prefix), the way a player picks the row he reads.
public class NamedRow : MonoBehaviour
{
    /// <summary>
    /// LateUpdate reads label.text every frame, so label must be assigned before the object first
    /// updates. Row and BuildMarket assign it right after adding the component.
    /// </summary>
    public Text label;
    /// <summary>
    /// The prefix defaults to the empty string, so plain rows take exactly the label's text. The
    /// market's Buy button sets it to "Buy ".
    /// </summary>
    public string prefix = "";

    void LateUpdate()
    {
        // LateUpdate runs after every Update of the frame, so a label changed during Update
        // already shows in the name by the end of that frame.
        name = prefix + label.text;
    }
}

// The Map scene's bag (equip by drag and drop) and the trade window, with the rows they instantiate.
using UnityEngine;
using UnityEngine.UI;

public static partial class MapScene
{
    /// <summary>
    /// Builds the bag window with five type tabs, an item list with its drop receiver, a trash
    /// list, the party area and a detail panel, and puts the item row and character card templates
    /// under prefabs.
    /// </summary>
    static void BuildBag(Transform hud, Transform prefabs)
    {
        UIInvController bag = Ui.Add<UIInvController>("Bag", hud, false);
        Ui.Button("OpenBag", hud, bag.Init, "Bag");
        Transform b = bag.transform;
        bag.colorSelect = Color.yellow;
        bag.colorNormal = Color.white;
        string[] tabs = { "Weapons", "Devices", "Consumables", "Magic", "Trash" };
        bag.textButton = new Text[tabs.Length];
        // The loop index is cast straight to ItemType, so the tab order must match the enum's
        // numbering: i = 0 gives Weapons as (ItemType)0, and i = 4 gives Trash as (ItemType)4.
        // textButton[i] keeps the tab's index.
        for (int i = 0; i < tabs.Length; i++)
        {
            Button tab = Ui.Button("Tab" + tabs[i], b, null, tabs[i]);
            InvButtonSelectType select = tab.gameObject.AddComponent<InvButtonSelectType>();
            select.itemType = (ItemType)i;
            tab.onClick.AddListener(select.Action);
            bag.textButton[i] = tab.GetComponentInChildren<Text>(true);
        }
        bag.emptyIcon = Resources.Load<Sprite>("Icons/empty");
        // The drag image is kept under prefabs, not inside the bag window.
        bag.emptyDragIcon = Ui.Add<Image>("Dragged", prefabs).gameObject;
        bag.goListItem = Ui.Obj("BagList", b);
        // The receiver sits on BagList itself, while the rows go into its child Items, which
        // becomes rectItem.
        bag.goListItem.AddComponent<InvItemReceiver>();
        bag.rectItem = (RectTransform)Ui.Obj("Items", bag.goListItem.transform).transform;
        bag.goListItemTrash = Ui.Obj("TrashList", b, false);
        bag.rectItemTrash = (RectTransform)Ui.Obj("TrashItems", bag.goListItemTrash.transform).transform;
        bag.rectChars = (RectTransform)Ui.Obj("Party", b).transform;
        bag.itemInfo = ItemInfo("BagInfo", b);
        Ui.Button("BagClose", b, bag.Close, "Close");

        InvItem row = Ui.Add<InvItem>("Item", prefabs);
        row.gameObject.AddComponent<InvItemButton>().item = row;
        row.icon = Ui.Field<Image>(row, "icon");
        // Here name is InvItem's own Text member, because Object.name is a string and cannot hold
        // a Text; NamedRow labels the row from that Text.
        row.name = Ui.Field<Text>(row, "name");
        row.gameObject.AddComponent<NamedRow>().label = row.name;
        row.level = Ui.Field<Text>(row, "level");
        row.skillBar = Ui.Field<Image>(row, "skillBar");
        row.skillText = Ui.Field<Text>(row, "skillText");
        row.sellText = Ui.Field<Text>(row, "sellText");
        // The drag icon points back to its row so that a drag knows which item it carries.
        InvItemDragIcon drag = Ui.Add<InvItemDragIcon>("DragIcon", row.transform);
        drag.gameObject.AddComponent<Image>();
        drag.item = row;
        QuickSeller seller = Ui.Add<QuickSeller>("QuickSell", row.transform);
        seller.gameObject.AddComponent<Image>();
        seller.gameObject.AddComponent<Button>().onClick.AddListener(seller.QuickSale);
        // The quick-sell button reuses the row's name Text as its label, with the prefix "Sell ".
        NamedRow sellName = seller.gameObject.AddComponent<NamedRow>();
        sellName.label = row.name;
        sellName.prefix = "Sell ";
        // One row template serves both lists, because the item and trash templates are the same
        // object.
        bag.itemUIPref = row.gameObject;
        bag.itemTrashUIPref = row.gameObject;

        InvCharItem card = Ui.Add<InvCharItem>("CharCard", prefabs);
        card.icon = Ui.Field<Image>(card, "icon");
        card.name = Ui.Field<Text>(card, "name");
        card.gameObject.AddComponent<NamedRow>().label = card.name;
        card.iconWeapon = Ui.Field<Image>(card, "iconWeapon");
        card.iconDevMag = Ui.Field<Image>(card, "iconDevMag");
        // The card's two slots are the drop targets for equipping: one weapon slot and one DevMag
        // slot.
        card.slotWeapon = CharSlot(card, "slotWeapon", InvCharSlotType.Weapon);
        card.slotDevMag = CharSlot(card, "slotDevMag", InvCharSlotType.DevMag);
        card.magic_c = new Color32(120, 90, 255, 255);
        card.device_c = new Color32(255, 190, 60, 255);
        bag.charUIPref = card.gameObject;
    }

    /// <summary>
    /// Fetches the slot by field name and links it back to its card; the added Image, as a UGUI
    /// Graphic, lets the slot receive pointer raycasts for drops.
    /// </summary>
    static InvCharSlot CharSlot(InvCharItem card, string field, InvCharSlotType type)
    {
        InvCharSlot slot = Ui.Field<InvCharSlot>(card, field);
        slot.gameObject.AddComponent<Image>();
        slot.slotType = type;
        slot.charItem = card;
        slot.icon = Ui.Field<Image>(slot, "icon");
        slot.slotName = Ui.Field<Text>(slot, "slotName");
        // Named after its character too (slotWeapon of Mira is WeaponMira), so that a drag can aim at it.
        NamedRow named = slot.gameObject.AddComponent<NamedRow>();
        named.label = card.name;
        named.prefix = type.ToString();
        return slot;
    }

    /// <summary>The item detail panel: icon, name, price, description and six skill rows (hidden until an item has skills).</summary>
    static InvItemInfo ItemInfo(string name, Transform parent)
    {
        InvItemInfo info = Ui.Add<InvItemInfo>(name, parent);
        info.icon = Ui.Field<Image>(info, "icon");
        info.name = Ui.Field<Text>(info, "name");
        info.level = Ui.Field<Text>(info, "level");
        info.skillBar = Ui.Field<Image>(info, "skillBar");
        info.textSkill = Ui.Field<Text>(info, "textSkill");
        info.price = Ui.Field<Text>(info, "price");
        info.textItemDescript = Ui.Field<Text>(info, "textItemDescript");
        info.skillsName = new Text[6];
        // Skill button i stores index i, and its skillName Text goes into skillsName[i], so Skill1
        // pairs with index 0 and skillsName[0].
        for (int i = 0; i < 6; i++)
        {
            Button skill = Ui.Button("Skill" + (i + 1), info.transform, null);
            skill.gameObject.SetActive(false);
            InvButtonSkill button = skill.gameObject.AddComponent<InvButtonSkill>();
            button.index = i;
            skill.onClick.AddListener(button.Action);
            info.skillsName[i] = Ui.Text("skillName", skill.transform);
        }
        info.textSkillDescript = Ui.Field<Text>(info, "textSkillDescript");
        return info;
    }

    /// <summary>
    /// Links the trader and a new trade window: the Buy and Sell buttons go into the given menu and
    /// call OpenTrade with true and false, and the window holds type tabs, ware, cart and buyer
    /// areas, a detail panel and two confirmation forms.
    /// </summary>
    static void BuildTrade(Transform hud, Transform prefabs, Trader trader, Transform menu)
    {
        UITradeItems trade = Ui.Add<UITradeItems>("Trade", hud, false);
        trader.uiTrade = trade;
        Ui.Button("Buy", menu, () => trader.OpenTrade(true), "Buy");
        Ui.Button("Sell", menu, () => trader.OpenTrade(false), "Sell");
        Transform t = trade.transform;
        trade.colorSelect = Color.yellow;
        trade.colorNormal = Color.white;
        // Only three types are offered here, so textButton[0..2] map to Weapon, Device and Magic
        // rather than to the bag's five-tab numbering.
        ItemType[] types = { ItemType.Weapon, ItemType.Device, ItemType.Magic };
        trade.textButton = new Text[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            // Copying types[i] into a fresh local gives each lambda its own value; capturing i
            // directly would share one variable that ends at 3, so every tab would read past the
            // end of types when clicked.
            ItemType type = types[i];
            trade.textButton[i] = Ui.Button("Trade" + type, t, () => trade.SelectType(type), type.ToString()).GetComponentInChildren<Text>(true);
        }
        trade.textMoney = Ui.Field<Text>(trade, "textMoney");
        trade.rectItem = (RectTransform)Ui.Obj("Wares", t).transform;
        trade.rectCart = (RectTransform)Ui.Obj("Cart", t).transform;
        trade.rectCharIcon = (RectTransform)Ui.Obj("Buyers", t).transform;
        trade.textCost = Ui.Field<Text>(trade, "textCost");
        trade.buttonDoIt = Ui.Button("Deal", t, trade.OpenBuySellForm, "Deal");
        trade.emptyIcon = Resources.Load<Sprite>("Icons/empty");
        trade.itemInfo = ItemInfo("TradeInfo", t);
        Ui.Button("TradeClose", t, trade.Close, "Close");

        // Deal calls OpenBuySellForm. In FormYN, Yes leads to trade.BuyItems; Ok in FormOk and No
        // in FormYN both call forms.CloseForm.
        TradeFormController forms = Ui.Add<TradeFormController>("TradeForms", t);
        forms.formOk = Ui.Obj("FormOk", forms.transform, false);
        Ui.Text("Notice", forms.formOk.transform, "You cannot afford that.");
        Ui.Button("Ok", forms.formOk.transform, forms.CloseForm, "Ok");
        forms.formYN = Ui.Obj("FormYN", forms.transform, false);
        Ui.Text("Question", forms.formYN.transform, "Close the deal?");
        Ui.Button("Yes", forms.formYN.transform, trade.BuyItems, "Yes");
        Ui.Button("No", forms.formYN.transform, forms.CloseForm, "No");

        // Ware rows are clickable, with the Button calling Click, and are labelled from their own
        // name Text like bag rows.
        TradeItemUI ware = Ui.Add<TradeItemUI>("Ware", prefabs);
        ware.gameObject.AddComponent<Image>();
        ware.gameObject.AddComponent<Button>().onClick.AddListener(ware.Click);
        ware.icon = Ui.Field<Image>(ware, "icon");
        ware.name = Ui.Field<Text>(ware, "name");
        ware.gameObject.AddComponent<NamedRow>().label = ware.name;
        ware.costText = Ui.Field<Text>(ware, "costText");
        trade.itemUIPref = ware.gameObject;
        // Buyer icons are only an Image, with no button or label.
        TradeCharIconUI buyer = Ui.Add<TradeCharIconUI>("Buyer", prefabs);
        buyer.icon = buyer.gameObject.AddComponent<Image>();
        trade.charIconPref = buyer.gameObject;
    }
}

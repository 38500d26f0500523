// The main scene's crew menu, character sheet, recruiting, firing and stat upgrades; the old card shop and roster.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    /// <summary>
    /// Builds the crew side of the main scene. It moves the team manager's count, slots and roster
    /// panel into the crew menu and fills the card templates. It stores the sheet and fire-window
    /// prefabs on KOI and builds the token purchase window. It then registers the Recruit and
    /// Dismiss panels in that order and builds the old card shop.
    /// </summary>
    static void BuildCrew(Transform r, KOI koi, RinTeamManager team, Transform prefabs)
    {
        Ui.Add<iconMaster>("iconMaster", r);
        UltimateMenuController menu = koi.ultimateMenu;
        Transform crew = menu.CrewMenu.transform;
        // SetParent with false keeps the local position, rotation and scale rather than the world
        // ones, so the moved UI keeps its layout relative to the crew menu.
        team.charCount.transform.SetParent(crew, false);
        Ui.Button("ClearTeam", crew, team.ClearTheTeam, "Clear the team");
        // Each in-team slot is moved into the crew menu, and its linked card gets a name text and
        // a Remove button.
        foreach (InTeamSlot slot in team.in_team_slots)
        {
            slot.transform.SetParent(crew, false);
            UltimateCharSlot member = slot.linkedUCS;
            member.CharName = Ui.Text("CharName", member.transform);
            member.RemoveFromTeam = Ui.Button("RemoveFromTeam", member.transform, member.RemoveFromTeamAction, "Remove");
        }
        team.roster_panel.SetParent(crew, false);

        // This is the shared card template. Card adds the common texts, then the injured badge and
        // the add and info buttons are added.
        UltimateCharSlot card = team.UltimateCharSlotPrefab;
        Card(card);
        card.isDown = Ui.Add<Image>("isDown", card.transform, false);
        Ui.Text("Label", card.isDown.transform, "injured");
        card.AddToTeam = Ui.Button("AddToTeam", card.transform, card.AddToTeamAction, "Add to team");
        Ui.Button("Info", card.transform, card.GetInfoOnChar, "Info");

        // The sheet and the fire window are built under prefabs and stored on KOI as prefabs.
        koi.cInfoPrefab = BuildSheet(prefabs, menu);
        koi.FireOrNotPrefab = BuildFireWindow(prefabs);
        BuildTokenSell(r);
        // Panel appends to allPanels, so Recruit takes the next free index and Dismiss the one
        // after it.
        Panel(menu, BuildRecruit(menu.transform, prefabs).gameObject, "Recruit", null);
        DeStoneFireManager dismiss = BuildDismiss(menu.transform, prefabs);
        // The Dismiss button calls ShowPanel first and RefreshData second.
        Panel(menu, dismiss.gameObject, "Dismiss", dismiss.RefreshData);
        BuildCardShop(koi);
    }

    /// <summary>The old pirate card shop and the old roster (KOI.rInv, GrindZone.RinInv), opened from the cabin.</summary>
    static void BuildCardShop(KOI koi)
    {
        RinTownBase hub = koi.rBase;
        RinRinShop shop = Ui.Add<RinRinShop>("CardShop", hub.transform, false);
        // The button goes under the cabin's panel root and opens the shop.
        Ui.Button("PirateCards", hub.pRoomPanels.transform, shop.ShowMe, "Pirate cards");
        Transform s = shop.transform;
        shop.descHelpText = Ui.Field<Text>(shop, "descHelpText");
        shop.pGold = Ui.Field<Text>(shop, "pGold");
        shop.pTokens = Ui.Field<Text>(shop, "pTokens");
        shop.charCount = Ui.Field<Text>(shop, "charCount");
        shop.backButton = Ui.Button("ShopBack", s, shop.HideMe, "Back");

        CardShop cards = Ui.Add<CardShop>("PirateCard", s);
        Transform c = cards.transform;
        cards.theShop = shop;
        cards.card_anim = cards.gameObject.AddComponent<Animator>();
        cards.cloneBase = new[] { Resources.Load<Character>("Rin/CharPrefs/deckhand"), Resources.Load<Character>("Rin/CharPrefs/gunner") };
        // There are five splash colours, and Color converts implicitly to Color32.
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
        // The card has three star texts, all hidden at the start.
        cards.Starz = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cards.Starz[i] = Ui.Text("Star" + (i + 1), c, "*").gameObject;
            cards.Starz[i].SetActive(false);
        }
        // These names are looked up by string on CardShop, so they must match its members.
        foreach (string stat in new[] { "char_str", "char_dex", "char_per", "char_mnd", "char_cha", "char_lck", "char_tech", "char_wil", "tech_or_mag", "theStory" })
            Ui.Field<Text>(cards, stat);
        foreach (string art in new[] { "char_ico", "splasher", "show_stat", "show_element", "MagOrTech" })
            Ui.Field<Image>(cards, art);
        // The drawn card's buttons: the draw's clip shows them, the hire's or the refusal's hides them.
        GameObject drawn = Ui.Obj("DrawnCard", c, false);
        Ui.Button("Hire", drawn.transform, cards.HireChar, "Hire");
        Ui.Button("Decline", drawn.transform, cards.DeclineChar, "Decline");
        // A time of 0f puts each toggle at the start of its clip.
        cards.card_anim.AddClipActive("PirateCardGot", 0f, drawn, true);
        cards.card_anim.AddClipActive("CardHire", 0f, drawn, false);
        cards.card_anim.AddClipActive("CardRefuse", 0f, drawn, false);

        RinInvManager roster = Ui.Add<RinInvManager>("Roster", hub.transform, false);
        Ui.Button("OldRoster", hub.pRoomPanels.transform, roster.OpenThis, "Roster");
        Transform o = roster.transform;
        // The page_refresh clip calls PageUpdate at 20% and exits to "open" at 30%.
        Animator pages = roster.gameObject.AddComponent<Animator>();
        pages.AddClipEvent("page_refresh", 0.2f, "PageUpdate");
        pages.AddExit("page_refresh", 0.3f, "open");
        roster.char_count = Ui.Field<Text>(roster, "char_count");
        roster.current_page = Ui.Field<Text>(roster, "current_page");
        roster.the_content = Ui.Obj("RosterSlots", o).transform;
        // A page holds nine slots, named Recruit1 to Recruit9.
        for (int i = 0; i < 9; i++)
            roster.CharList.Add(QuickSlot("Recruit" + (i + 1), roster.the_content));
        // The two buttons page backward (false) and forward (true).
        Ui.Button("PagePrev", o, () => roster.ButtonNextPrev(false), "<");
        Ui.Button("PageNext", o, () => roster.ButtonNextPrev(true), ">");
        Ui.Button("RosterClose", o, roster.CloseThis, "Close");
        // KOI and the grind zone share this one roster.
        koi.rInv = roster;
        koi.gZone.RinInv = roster;
    }

    static QuickCharSlot QuickSlot(string name, Transform parent)
    {
        QuickCharSlot slot = Ui.Add<QuickCharSlot>(name, parent);
        slot.background = slot.gameObject.AddComponent<Image>();
        slot.char_icon = Ui.Field<Image>(slot, "char_icon");
        slot.char_name = Ui.Field<Text>(slot, "char_name");
        slot.char_name_copy = Ui.Field<Text>(slot, "char_name_copy");
        // The copy of the name is created with its Text component disabled.
        slot.char_name_copy.enabled = false;
        slot.rank = Ui.Field<Text>(slot, "rank");
        for (int i = 0; i < 3; i++)
            slot.star_icons.Add(Ui.Add<Image>("Star" + (i + 1), slot.transform));
        slot.set_button = Ui.Button("Add", slot.transform, slot.AddToTeam);
        // The Add button starts hidden.
        slot.set_button.gameObject.SetActive(false);
        NamedRow row = slot.set_button.gameObject.AddComponent<NamedRow>();
        row.label = slot.char_name;
        row.prefix = "Add ";
        slot.btn_text = Ui.Text("Label", slot.set_button.transform);
        slot.isDownIcon = Ui.Obj("isDownIcon", slot.transform, false);
        return slot;
    }

    /// <summary>A panel of the game menu and the menu button that shows it (and runs then, if given).</summary>
    static void Panel(UltimateMenuController menu, GameObject panel, string button, UnityEngine.Events.UnityAction then)
    {
        // The index is taken right after the add, and the lambda captures this local copy, so each
        // button shows its own panel. For example, with three panels already present, this one
        // sits at 3 and its button calls ShowPanel(3).
        menu.allPanels.Add(panel);
        int index = menu.allPanels.Count - 1;
        Button b = Ui.Button(button, menu.transform, () => menu.ShowPanel(index), button);
        // This moves the button to the panel's place in the sibling order. When both share a
        // parent, the panel shifts one place later; a panel at 5 leaves the button at 5 and the
        // panel at 6.
        b.transform.SetSiblingIndex(panel.transform.GetSiblingIndex());
        // Because it is added after ShowPanel, the optional action runs after the panel is shown.
        if (then != null) b.onClick.AddListener(then);
    }

    /// <summary>The texts of a crew card: name, rank, relation, weapon and device or magic.</summary>
    static void Card(UltimateCharSlot card)
    {
        // The roster card template and the dismiss card both get these same texts.
        card.CharName = Ui.Text("CharName", card.transform);
        card.CharRank = Ui.Text("CharRank", card.transform);
        card.relationValue = Ui.Text("relationValue", card.transform);
        card.WeaponIcon = Ui.Add<Image>("WeaponIcon", card.transform);
        card.WeaponName = Ui.Text("WeaponName", card.transform);
        card.MagTechIcon = Ui.Add<Image>("MagTechIcon", card.transform);
        card.MagTechName = Ui.Text("MagTechName", card.transform);
    }

    /// <summary>The character sheet a crew card opens (KOI.cInfoPrefab): stats, equipment pickers, S-stone upgrades.</summary>
    static CharSingleInfo BuildSheet(Transform prefabs, UltimateMenuController menu)
    {
        CharSingleInfo sheet = Ui.Add<CharSingleInfo>("CharSheet", prefabs);
        Transform s = sheet.transform;
        Ui.Field<Text>(sheet, "charName");
        Ui.Field<Image>(sheet, "charIcon");
        Ui.Field<Text>(sheet, "charRank");
        // The star bar's star prefab is a plain Image built under prefabs.
        Ui.Field<StarBarController>(sheet, "starz").starPrefab = Ui.Add<Image>("Star", prefabs);
        Ui.Field<Image>(sheet, "weaponIcon");
        Ui.Field<Text>(sheet, "weaponName");
        Ui.Field<Image>(sheet, "magTechIcon");
        Ui.Field<Text>(sheet, "magTechName");
        CharInfoStats stats = Ui.Field<CharInfoStats>(sheet, "forInfo");
        // These names must match CharInfoStats members, because Ui.Field looks them up by string.
        foreach (string stat in new[] { "strength", "dexterity", "perception", "mind", "will", "charizma", "luck", "tech", "speed", "hp", "ep", "upgrades" })
            Ui.Field<Text>(stats, stat);
        // Two skill entries are made, Skill1 and Skill2; clicking one calls its ShowHelpSkill.
        for (int i = 1; i <= 2; i++)
        {
            pSkill skill = Ui.Add<pSkill>("Skill" + i, s);
            skill.skill_name = Ui.Text("skill_name", skill.transform);
            skill.gameObject.AddComponent<Button>().onClick.AddListener(skill.ShowHelpSkill);
            sheet.skills.Add(skill);
        }
        Ui.Text("ItemDesc", s).gameObject.AddComponent<ItemDescSingleCrator>();
        // The help window is created with the false flag and gets a Close button.
        sheet.helper = Helper("helper", s, false, true);

        sheet.weaponEquip = WeaponPicker(s, prefabs);
        sheet.deviceEquip = DevicePicker(s, prefabs);
        sheet.magicEquip = MagicPicker(s, prefabs);
        // Each picker button calls its picker's LoadThis.
        Ui.Button("Weapons", s, sheet.weaponEquip.LoadThis, "Weapons");
        Ui.Button("Devices", s, sheet.deviceEquip.LoadThis, "Devices");
        Ui.Button("Magic", s, sheet.magicEquip.LoadThis, "Magic");

        StatUpperMain upper = Ui.Add<StatUpperMain>("StatUpper", s, false);
        upper.gameObject.AddComponent<Animator>();
        upper.up_per_rank = Ui.Text("up_per_rank", upper.transform);
        upper.currentTokens = Ui.Text("currentTokens", upper.transform);
        // The arrays stones and vars run in parallel, so index i pairs a parameter with its key.
        // For example, i = 1 gives Dexterity with "DEX", which yields the objects DEX, UpDEX and
        // BuyDEX.
        CharacterParams[] stones = { CharacterParams.Strength, CharacterParams.Dexterity, CharacterParams.Perception, CharacterParams.Mind };
        string[] vars = { "STR", "DEX", "PER", "MND" };
        upper.allBtns = new StatUpper[4];
        for (int i = 0; i < 4; i++)
        {
            StatUpper up = Ui.Add<StatUpper>(vars[i], upper.transform);
            up.mainSU = upper;
            up.param = stones[i];
            up.globalItemVar = vars[i];
            up.numT = Ui.Text(vars[i] + "Stones", up.transform);
            up.s_activator = Ui.Button("Up" + vars[i], up.transform, up.btn_up, "+1 " + vars[i]);
            up.buyForSP = Ui.Button("Buy" + vars[i], up.transform, up.BuyForSP);
            up.buysp_text = Ui.Text(vars[i] + "StonePrice", up.buyForSP.transform);
            upper.allBtns[i] = up;
        }
        Ui.Button("CloseUpgrades", upper.transform, upper.CloseUM, "Close");
        sheet.statUpper = upper;
        // The "S-stones" button on the sheet toggles the upgrade window through OpenCloseBTN.
        upper.opencloseUM = Ui.Button("Upgrade", s, upper.OpenCloseBTN, "S-stones");
        Ui.Button("NextChar", s, sheet.Next, "Next");
        // Back calls menu.RunCrew.
        Ui.Button("CloseSheet", s, menu.RunCrew, "Back");
        return sheet;
    }

    /// <summary>
    /// This wraps NextChar(true) as a parameterless method so it can be bound as the Next button's
    /// action.
    /// </summary>
    static void Next(this CharSingleInfo sheet)
    {
        sheet.NextChar(true);
    }

    /// <summary>The help window: a title, texts and requirements, all empty until it shows something.</summary>
    static LittleHelperWin Helper(string name, Transform parent, bool active, bool closes)
    {
        LittleHelperWin helper = Ui.Add<LittleHelperWin>(name, parent, active);
        foreach (string text in new[] { "title", "desc_category", "subtitle", "desc_detail", "Req_text", "Add_text", "ReqHint" })
            Ui.Field<Text>(helper, text);
        if (closes) Ui.Button("CloseHelp", helper.transform, helper.CloseThis, "Close");
        return helper;
    }

    /// <summary>eMachine.BuyForToken: buys one S-stone for tokens, or tells the tokens are short.</summary>
    static void BuildTokenSell(Transform r)
    {
        TokenSell buy = Ui.Add<TokenSell>("BuyForTokens", r, false);
        buy.win_controller = buy.gameObject.AddComponent<Animator>();
        buy.default_text = "Buy";
        buy.what_to_buy_text = Ui.Text("what_to_buy_text", buy.transform);
        buy.cost_text = Ui.Text("cost_text", buy.transform);
        buy.have_text = Ui.Text("have_text", buy.transform);
        // Confirming runs TokenTransaction first and then CloseThis, in the order the listeners
        // are added.
        buy.confirm_purchase = Ui.Button("ConfirmBuy", buy.transform, buy.TokenTransaction, "Buy");
        buy.confirm_purchase.onClick.AddListener(buy.CloseThis);
        Ui.Button("CancelBuy", buy.transform, buy.CloseThis, "Cancel");
        buy.buy_for_real_win = Ui.Obj("buy_for_real_win", buy.transform, false);
        Ui.Text("Label", buy.buy_for_real_win.transform, "Not enough tokens.");
        // The true argument also finds an eMachine that is inactive.
        r.GetComponentInChildren<eMachine>(true).BuyForToken = buy;
    }

    /// <summary>The recruit screen: the decks, the draw buttons and the hire-or-decline card.</summary>
    static RecruitManager BuildRecruit(Transform menu, Transform prefabs)
    {
        RecruitManager rm = Ui.Add<RecruitManager>("RecruitMenu", menu, false);
        Transform m = rm.transform;
        Character deckhand = Resources.Load<Character>("Rin/CharPrefs/deckhand");
        Character gunner = Resources.Load<Character>("Rin/CharPrefs/gunner");
        Character corsair = Resources.Load<Character>("Rin/CharPrefs/corsair");
        // The recruit deck starts empty: its chance list is empty, both costs are zero, and Deck
        // turns the null lists into empty ones.
        rm.TheRecruitDeck = Deck("TheRecruitDeck", m, "", new List<int>(), 0, 0, null, null);
        rm.TheRecruitDeck.isCurrentDeck = true;
        Transform decks = Ui.Obj("Decks", m).transform;
        // Harbour costs 1000 coins or 5 tokens, and Veterans costs 3000 coins or 20 tokens. Both
        // decks share the same common and rare characters.
        rm.AllDecks.Add(Deck("HarbourDeck", decks, "Harbour hands", new List<int> { 100, 30, -1, -1, -1 }, 1000, 5,
            new List<Character> { deckhand, gunner }, new List<Character> { corsair }));
        rm.AllDecks.Add(Deck("VeteranDeck", decks, "Veterans", new List<int> { 100, 100, 40, 10, -1 }, 3000, 20,
            new List<Character> { deckhand, gunner }, new List<Character> { corsair }));
        foreach (DeckCards deck in rm.AllDecks)
            deck.gameObject.AddComponent<Button>().onClick.AddListener(deck.InstalToMain);
        rm.NewCharIconPrefab = Ui.Add<Image>("RecruitIcon", prefabs);
        rm.CommonDropRoot = Ui.Obj("CommonDropRoot", m).transform;
        rm.CommonDropChance = Ui.Text("CommonDropChance", m);
        rm.RareDropRoot = Ui.Obj("RareDropRoot", m).transform;
        rm.RareDropChance = Ui.Text("RareDropChance", m);
        rm.InfoOnChances = Ui.Text("InfoOnChances", m);
        rm.CostCoins = Ui.Text("CostCoins", m);
        // The coin draw passes false and the token draw passes true to MakeADraw.
        rm.BuyForCoins = Ui.Button("DrawForCoins", m, () => rm.MakeADraw(false), "Draw for coins");
        rm.CostTokens = Ui.Text("CostTokens", m);
        rm.BuyForTokens = Ui.Button("DrawForTokens", m, () => rm.MakeADraw(true), "Draw for tokens");

        rm.NewCharWin = Ui.Add<Animator>("NewCharWin", m, false);
        Transform w = rm.NewCharWin.transform;
        w.gameObject.AddComponent<RecruitChoice>();
        // The Hire and Fire clips call their close events at time 0, the start of each clip.
        rm.NewCharWin.AddClipEvent("Hire", 0f, "EventCloseCharPanelHire");
        rm.NewCharWin.AddClipEvent("Fire", 0f, "EventCloseCharPanelFire");
        rm.charName = Ui.Text("charName", w);
        rm.c_class = Ui.Text("c_class", w);
        // The recruit window shows five star texts, while the old card shop has three.
        for (int i = 1; i <= 5; i++)
            rm.Starz.Add(Ui.Text("Star" + i, w, "*").gameObject);
        rm.shortStatInfo = Ui.Text("shortStatInfo", w);
        rm.descHelpText = Ui.Text("descHelpText", w);
        rm.show_element = Ui.Add<Image>("show_element", w);
        rm.show_stat = Ui.Add<Image>("show_stat", w);
        rm.char_ico = Ui.Add<Image>("char_ico", w);
        rm.MagOrTech = Ui.Add<Image>("MagOrTech", w);
        rm.LastMadeCharRoot = Ui.Obj("Preview", w).transform;
        Ui.Button("Hire", w, rm.HireChar, "Hire");
        Ui.Button("Decline", w, rm.DeclineChar, "Decline");
        return rm;
    }

    static DeckCards Deck(string name, Transform parent, string title, List<int> chances, int coins, int tokens, List<Character> common, List<Character> rare)
    {
        DeckCards deck = Ui.Add<DeckCards>(name, parent);
        deck.DeckName = Ui.Text("DeckName", deck.transform, title);
        // Every deck gets five star images.
        for (int i = 0; i < 5; i++)
            deck.Stars.Add(Ui.Add<Image>("Star", deck.transform));
        deck.Chances = chances;
        deck.CoinCost = coins;
        deck.TokenCost = tokens;
        // RareChance is 5 for every deck built here.
        deck.RareChance = 5;
        // A null list is replaced with an empty one, so the deck never holds null lists.
        deck.CloneBase = common ?? new List<Character>();
        deck.RareClones = rare ?? new List<Character>();
        return deck;
    }

    /// <summary>The confirmation window for firing or de-stoning a crew member (KOI.FireOrNotPrefab).</summary>
    static FireYesNoWin BuildFireWindow(Transform prefabs)
    {
        FireYesNoWin win = Ui.Add<FireYesNoWin>("FireWindow", prefabs);
        Animator anim = win.gameObject.AddComponent<Animator>();
        // The Yes clip calls DoIt and the No clip calls CancelIt, each at the start of its clip.
        anim.AddClipEvent("Yes", 0f, "DoIt");
        anim.AddClipEvent("No", 0f, "CancelIt");
        win.WindowText = Ui.Text("WindowText", win.transform);
        win.IconCoins = Ui.Text("IconCoins", win.transform, "coins").gameObject;
        win.CoinCost = Ui.Text("CoinCost", win.transform);
        win.IconTokens = Ui.Text("IconTokens", win.transform, "tokens").gameObject;
        win.TokenCost = Ui.Text("TokenCost", win.transform);
        Ui.Button("Yes", win.transform, win.YesButton, "Yes");
        Ui.Button("No", win.transform, win.NoButton, "No");
        return win;
    }

    /// <summary>The roster for firing and de-stoning: a card per crew member, its price and S-stones.</summary>
    static DeStoneFireManager BuildDismiss(Transform menu, Transform prefabs)
    {
        DeStoneFireManager dismiss = Ui.Add<DeStoneFireManager>("DismissMenu", menu, false);
        Transform d = dismiss.transform;
        dismiss.charCount = Ui.Text("charCount", d);
        dismiss.CharName = Ui.Text("CharName", d);
        dismiss.CharPrice = Ui.Text("CharPrice", d);
        dismiss.CharStones = Ui.Text("CharStones", d);
        dismiss.AllInOneText = Ui.Text("AllInOneText", d);
        dismiss.roster_panel = Ui.Obj("roster_panel", d).transform;
        // The card template is built under prefabs and stored as the dismiss roster's
        // UltimateCharSlotPrefab.
        UltimateCharSlot card = Ui.Add<UltimateCharSlot>("FireCard", prefabs);
        Card(card);
        card.inTheTeam = Ui.Button("inTheTeam", card.transform, null, "In the team");
        // The "In the team" button has no action and starts hidden.
        card.inTheTeam.gameObject.SetActive(false);
        Ui.Button("Look", card.transform, card.ShowInfoToFireText, "Look");
        card.DeStone = Ui.Button("DeStone", card.transform, card.DestoneCharacter, "De-stone");
        card.Fire = Ui.Button("Fire", card.transform, card.FireCharacter, "Fire");
        dismiss.UltimateCharSlotPrefab = card;
        return dismiss;
    }
}

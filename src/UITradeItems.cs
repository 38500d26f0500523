/*
 * Trade screen for buying from a trader or selling to one. StartTrade loads the trader's saved
 * state and the player's inventory, sets the direction in playerIsTrader and runs Init. The list
 * shows one item type from the selling side's stock. Putting an item in the cart only sets its
 * inCart flag, after which both the list, which hides carted items, and the cart, which shows
 * them, are rebuilt from scratch. UpdateMoney prices the cart using the WorldSlayer's charizma,
 * BuyItems commits the trade, and Close clears the flags and destroys all generated UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITradeItems : UIMapBase
{
    public Color colorSelect;
    public Color colorNormal;

    public Text[] textButton;
    public Sprite emptyIcon;
    public InvItemInfo itemInfo;
    public Text textCost;
    public Text textMoney;
    public Button buttonDoIt;

    public GameObject emptyDragIcon;
    public GameObject itemUIPref;
    public GameObject charIconPref;
    public RectTransform rectCart;
    public RectTransform rectItem;
    public RectTransform rectCharIcon;

    List<GameObject> listItems = new List<GameObject>();
    List<TradeItemUI> listCartItems = new List<TradeItemUI>();
    List<TradeCharIconUI> listCharIcon = new List<TradeCharIconUI>();

    Color colorWhite = Color.white;
    Color colorRed = Color.red;

    /// <summary>
    /// Tab currently shown; reused when the cart changes so the list is rebuilt for the same type.
    /// </summary>
    ItemType selectedType;

    /// <summary>
    /// False when the player buys and true when the player sells; it picks both the list source and
    /// the price formula.
    /// </summary>
    public bool playerIsTrader;

    S_Trader m_Trader;
    Inventory m_playerInventory;
    /// <summary>
    /// Character whose charizma sets prices in UpdateMoney.
    /// </summary>
    Character slayerChar;

    TradeFormController m_TradeFormController;

    /// <summary>
    /// Lists the cart was last built from, pointing at the trader's or the player's stock depending
    /// on direction.
    /// </summary>
    List<S_Weapon> itemsW;
    List<S_Device> itemsD;
    List<S_Magic> itemsM;

    public static UITradeItems Instance;

    /// <summary>
    /// Needs m_Trader and m_playerInventory set beforehand, as StartTrade does, because SelectType
    /// builds the list from them.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Instance = this;
        SelectType(ItemType.Weapon);
        itemInfo.Init(emptyIcon);

        // Icons are added on every Init and destroyed in Close, so each StartTrade and Close pair
        // keeps a single set.
        GenerateCharIcon();

        // Looked up after SelectType; only UpdateMoney reads it, and that runs when the cart
        // changes.
        slayerChar = CharacterContainer.Instance.GetCharacterByTag("WorldSlayer");
        m_TradeFormController = FindObjectOfType<TradeFormController>();

        textCost.text = "Cost : 0";
        textCost.color = colorWhite;
        textMoney.text = "Money : " + ProfileData.Instance.currentSave.money.ToString();

        // The cart starts empty, so there is nothing to confirm yet.
        buttonDoIt.interactable = false;
    }

    public void StartTrade(Trader trader, bool buy)
    {
        m_Trader = ProfileData.Instance.currentSave.traders.GetTrader(trader.tag, true);
        m_playerInventory = ProfileData.Instance.currentSave.inventory;
        // The trader record gets the same inventory object that this screen lists when selling.
        m_Trader.playerInventory = m_playerInventory;
        if (buy)
        {//player is buyer
            playerIsTrader = false;
        }
        else
        {
            playerIsTrader = true;////player is trader
        }
        // Init runs after the direction is set because SelectType inside it reads playerIsTrader.
        Init();
    }

    public void GenerateCharIcon()
    {
        S_Character[] chars = ProfileData.Instance.currentSave.characters.listChars.ToArray();
        GameObject obj = null;
        for (int i = 0; i < chars.Length; i++)
        {
            obj = Instantiate(charIconPref);
            TradeCharIconUI charUI = obj.GetComponent<TradeCharIconUI>();
            Character ch = CharacterContainer.Instance.GetCharacterByTag(chars[i].tag);
            charUI.Init(ch.charClass, ch.icon);
            obj.GetComponent<RectTransform>().SetParent(rectCharIcon, false);
            listCharIcon.Add(charUI);
        }
    }

    public void SelectType(ItemType type)
    {
        selectedType = type;
        DeSelect();

        // textButton is ordered Weapon, Device, Magic; any other type leaves all three in the
        // normal color.
        if (type == ItemType.Weapon)
        {
            textButton[0].color = colorSelect;
        }
        if (type == ItemType.Device)
        {
            textButton[1].color = colorSelect;
        }
        if (type == ItemType.Magic)
        {
            textButton[2].color = colorSelect;
        }

        // Buying lists the trader's stock, selling lists the player's inventory.
        if (!playerIsTrader)
        {
            UpdateItemsTrader(type);
        }
        else
        {
            UpdateItemsPlayer(type);
        }

        // Zeroing the content's local y scrolls the list back to the top for the new type.
        Vector3 pos = rectItem.localPosition;
        pos.y = 0;
        rectItem.localPosition = pos;
    }

    public void UpdateMoney()
    {
        int money = ProfileData.Instance.currentSave.money;

        //calculate cost
        cost = 0;
        // An empty cart leaves cost at 0 and the button disabled.
        buttonDoIt.interactable = false;

        if (listCartItems.Count > 0)
        {

            for (int i = 0; i < listCartItems.Count; i++)
            {
                // Sums the base price of every carted item.
                cost += listCartItems[i].b_Item.cost;
            }

            float cost_ = 0;

            // Example with a base total of 100 and charizma 20: buying costs 100 * (1 - 0.1) = 90,
            // and selling pays 100 * (0.5 + 0.1) = 60.
            if (!playerIsTrader)
            {
                cost_ = cost * (1 - slayerChar.charizma * 0.005f);
            }
            else
            {
                cost_ = cost * (0.5f + slayerChar.charizma * 0.005f);
            }


            cost = Mathf.RoundToInt(cost_);

            buttonDoIt.interactable = true;
        }
        textMoney.text = "Money : " + money;
        textCost.text = "Cost : " + cost.ToString();
        textCost.color = colorWhite;
        // Only a purchase is checked against the player's money; a sale can be confirmed whenever
        // the cart is not empty.
        if (!playerIsTrader && cost > money)
        {
            textCost.color = colorRed;
            buttonDoIt.interactable = false;
        }
    }
    /// <summary>
    /// Result of the last UpdateMoney, read by BuyItems, so the amount charged or paid matches what
    /// was displayed.
    /// </summary>
    int cost;

    public void OpenOkForm()
    {
        SoundController.Instance.PlayClip("Warning", 2);
        m_TradeFormController.OpenFormOk();
    }

    public void OpenBuySellForm()
    {
        m_TradeFormController.OpenFormYN();
        SoundController.Instance.PlayClip("Click", 1);
    }

    /// <summary>
    /// Handles both directions.
    /// </summary>
    public void BuyItems()
    {
        m_TradeFormController.CloseForm();

        if (!playerIsTrader)
        {
            // The trader sells each carted item and the player's money drops by cost.
            for (int i = 0; i < listCartItems.Count; i++)
            {
                m_Trader.SellItem(listCartItems[i].sItem);
            }
            ProfileData.Instance.UpdateMoney(-cost);

        }
        else
        {
            // The trader buys each carted item and the player is paid cost.
            for (int i = 0; i < listCartItems.Count; i++)
            {
                m_Trader.BuyItem(listCartItems[i].sItem);
            }
            ProfileData.Instance.UpdateMoney(cost);
        }
        // Rebuilds the cart from the inCart flags after the transfer, which also reruns
        // UpdateMoney.
        UpdateCartItems();
    }

    public void SetItemInCart(S_Common item)
    {
        // Only the flag changes; rebuilding both views moves the item from the list into the cart.
        item.inCart = true;

        if (!playerIsTrader)
        {
            UpdateItemsTrader(selectedType);
        }
        else
        {
            UpdateItemsPlayer(selectedType);
        }
        UpdateCartItems();
    }

    public void SetItemOutCart(S_Common item)
    {
        // Clearing the flag moves the item from the cart back into the list on rebuild.
        item.inCart = false;

        if (!playerIsTrader)
        {
            UpdateItemsTrader(selectedType);
        }
        else
        {
            UpdateItemsPlayer(selectedType);
        }
        UpdateCartItems();
    }

    public void UpdateItemsTrader(ItemType type)
    {
        // The old entries are removed first so the list never shows an item twice.
        ClearListItems();

        // Consumables match no branch and leave the list empty.
        if (type == ItemType.Weapon)
        {
            List<S_Weapon> items = m_Trader.listWeapons;
            for (int i = 0; i < items.Count; i++)
            {
                if (!items[i].inCart)
                {
                    GameObject obj = Instantiate(itemUIPref);
                    obj.GetComponent<TradeItemUI>().Init(items[i]);
                    obj.GetComponent<RectTransform>().SetParent(rectItem, false);
                    listItems.Add(obj);
                }
            }
        }

        if (type == ItemType.Device)
        {
            List<S_Device> items = m_Trader.listDevices;
            for (int i = 0; i < items.Count; i++)
            {
                if (!items[i].inCart)
                {
                    GameObject obj = Instantiate(itemUIPref);
                    obj.GetComponent<TradeItemUI>().Init(items[i]);
                    obj.GetComponent<RectTransform>().SetParent(rectItem, false);
                    listItems.Add(obj);
                }
            }
        }

        if (type == ItemType.Magic)
        {
            List<S_Magic> items = m_Trader.listMagic;
            for (int i = 0; i < items.Count; i++)
            {
                if (!items[i].inCart)
                {
                    GameObject obj = Instantiate(itemUIPref);
                    obj.GetComponent<TradeItemUI>().Init(items[i]);
                    obj.GetComponent<RectTransform>().SetParent(rectItem, false);
                    listItems.Add(obj);
                }
            }
        }
    }

    public void UpdateItemsPlayer(ItemType type)
    {
        ClearListItems();

        if (type == ItemType.Weapon)
        {
            List<S_Weapon> items = m_playerInventory.listWeapon;
            for (int i = 0; i < items.Count; i++)
            {
                // Equipped items are never offered for sale, and carted items appear in the cart
                // instead.
                if (items[i].isEquipped || items[i].inCart)
                {
                    continue;
                }
                GameObject obj = Instantiate(itemUIPref);
                obj.GetComponent<TradeItemUI>().Init(items[i]);
                obj.GetComponent<RectTransform>().SetParent(rectItem, false);
                listItems.Add(obj);
            }
        }

        if (type == ItemType.Device)
        {
            List<S_Device> items = m_playerInventory.listDevice;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].isEquipped || items[i].inCart)
                {
                    continue;
                }
                GameObject obj = Instantiate(itemUIPref);
                obj.GetComponent<TradeItemUI>().Init(items[i]);
                obj.GetComponent<RectTransform>().SetParent(rectItem, false);
                listItems.Add(obj);
            }
        }

        if (type == ItemType.Magic)
        {
            List<S_Magic> items = m_playerInventory.listMagic;
            for (int i = 0; i < items.Count; i++)
            {

                if (items[i].isEquipped || items[i].inCart)
                {
                    continue;
                }
                GameObject obj = Instantiate(itemUIPref);
                obj.GetComponent<TradeItemUI>().Init(items[i]);
                obj.GetComponent<RectTransform>().SetParent(rectItem, false);
                listItems.Add(obj);
            }
        }
    }

    public void UpdateCartItems()
    {
        ClearCartList();

        if (!playerIsTrader)
        {
            itemsW = m_Trader.listWeapons;
            itemsD = m_Trader.listDevices;
            itemsM = m_Trader.listMagic;
        }
        else
        {
            itemsW = m_playerInventory.listWeapon;
            itemsD = m_playerInventory.listDevice;
            itemsM = m_playerInventory.listMagic;
        }

        // The cart collects carted items of all three types, whatever the selected tab: weapons
        // first, then devices, then magic.
        for (int i = 0; i < itemsW.Count; i++)
        {
            if (itemsW[i].inCart)
            {
                GameObject obj = Instantiate(itemUIPref);
                TradeItemUI ui = obj.GetComponent<TradeItemUI>();
                ui.Init(itemsW[i]);
                obj.GetComponent<RectTransform>().SetParent(rectCart, false);
                listCartItems.Add(ui);
            }
        }

        for (int i = 0; i < itemsD.Count; i++)
        {
            if (itemsD[i].inCart)
            {
                GameObject obj = Instantiate(itemUIPref);
                TradeItemUI ui = obj.GetComponent<TradeItemUI>();
                ui.Init(itemsD[i]);
                obj.GetComponent<RectTransform>().SetParent(rectCart, false);
                listCartItems.Add(ui);
            }
        }

        for (int i = 0; i < itemsM.Count; i++)
        {
            if (itemsM[i].inCart)
            {
                GameObject obj = Instantiate(itemUIPref);
                TradeItemUI ui = obj.GetComponent<TradeItemUI>();
                ui.Init(itemsM[i]);
                obj.GetComponent<RectTransform>().SetParent(rectCart, false);
                listCartItems.Add(ui);
            }
        }
        // Prices are recomputed after every cart rebuild.
        UpdateMoney();
    }

    void ClearListItems()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            // Destroy takes effect at the end of the frame, and clearing the list right away keeps
            // the next rebuild from touching these entries.
            Destroy(listItems[i]);
        }
        listItems.Clear();
    }

    void ClearCartList()
    {
        for (int i = 0; i < listCartItems.Count; i++)
        {
            Destroy(listCartItems[i].gameObject);
        }
        listCartItems.Clear();
    }

    /// <summary>
    /// Clears inCart on every carted item so no flag carries into the next trade; it reads
    /// listCartItems, so it must run before ClearCartList.
    /// </summary>
    void ResetItems()
    {
        for (int i = 0; i < listCartItems.Count; i++)
        {
            listCartItems[i].sItem.inCart = false;
        }
    }

    void DeSelect()
    {
        for (int i = 0; i < textButton.Length; i++)
        {
            textButton[i].color = colorNormal;
        }

    }

    public void ShowInfo(ItemBase item)
    {
        itemInfo.Init(item);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the screen the same way as the close action.
            Close();
        }
    }

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < listCharIcon.Count; i++)
        {
            Destroy(listCharIcon[i].gameObject);
        }
        listCharIcon.Clear();
        // Order matters here because ResetItems needs the cart list that ClearCartList empties.
        ResetItems();
        ClearListItems();
        ClearCartList();
    }

    void OnDestroy()
    {

    }
}

/*
 * Runs the inventory screen. Init sets the static Instance, lists party characters as InvCharItem
 * entries, and lists unequipped items of the chosen ItemType from the current save, or trash items
 * from ItemsContainer, as InvItem entries. UpdateCharItem equips an item: it first unequips what
 * the target slot held, then equips the new item in the profile inventory, sets the character's
 * icon and rebuilds the item list. DeEquipItem does the reverse for the device/magic slot.
 * SelectChar stores the character and slot that SetItemToSlot later equips into.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIInvController : UIMapBase
{
    /// <summary>
    /// Type currently listed. DeEquipItem rebuilds the list only when the removed item's type
    /// matches this value.
    /// </summary>
    public ItemType itemType;

    public Color colorSelect;
    public Color colorNormal;
    /// <summary>
    /// Indexed by the ItemType value. DeSelect resets entries 0 to 4.
    /// </summary>
    public Text[] textButton;

    public Sprite emptyIcon;

    public InvItemInfo itemInfo;
    public GameObject emptyDragIcon;

    public GameObject goListItem;
    public GameObject goListItemTrash;
    public GameObject charUIPref;
    public GameObject itemUIPref;
    public GameObject itemTrashUIPref;

    public RectTransform rectChars;
    public RectTransform rectItem;
    public RectTransform rectItemTrash;

    /// <summary>
    /// Item entries created by UpdateItems. ClearListItems destroys them before each rebuild.
    /// </summary>
    List<GameObject> listItems = new List<GameObject>();
    /// <summary>
    /// Character entries created by ShowChars and destroyed by ClearChars when the screen closes.
    /// </summary>
    List<InvCharItem> listChars = new List<InvCharItem>();


    /// <summary>
    /// Equip target set by SelectChar and cleared by SelectType. While it is set, UpdateCharItem
    /// rebuilds lists through the class overload, reading this character's class.
    /// </summary>
    private InvCharItem selectChar;
    private InvCharSlotType selectCharSlot;


    /// <summary>
    /// Assigned in Init rather than Awake, so other inventory scripts can only reach it after Init
    /// has run.
    /// </summary>
    public static UIInvController Instance;


    public override void Init()
    {
        base.Init();

        // Set before SelectType and ShowChars, so entries they create can already reach it.
        Instance = this;

        SelectType(ItemType.Weapon);
        ShowChars();
        
        // The info panel starts blank, with the placeholder icon.
        itemInfo.Init(emptyIcon);
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Close();
        }
    }

    public override void Close()
    {
        base.Close();
        // Character entries are destroyed on close, and the next Init recreates them through
        // ShowChars. Item entries stay until the next rebuild.
        ClearChars();
    }

    /// <summary>
    /// Does the same teardown as Close, then activates the given object.
    /// </summary>
    public void CloserBase(GameObject closer)
    {
        base.Close();
        ClearChars();

        closer.SetActive(true);
    }

    public void SelectType(ItemType type)
    {
        itemType = type;
        DeSelect();
        // Only the chosen type's button is highlighted, after DeSelect resets all five.
        textButton[(int)type].color = colorSelect;

        UpdateItems(type);
        // Switching tabs drops the selected character, so SetItemToSlot does nothing until
        // SelectChar runs again.
        selectChar = null;

        // Zeroing the content's local y scrolls the item list back to the top.
        Vector3 pos = rectItem.localPosition;
        pos.y = 0;
        rectItem.localPosition = pos;
    }

    private void DeSelect()
    {
        for (int i = 0; i < 5; i++)
        {
            textButton[i].color = colorNormal;
        }
    }

    private void ShowChars()
    {
        PlayerData playerData = ProfileData.Instance.currentSave.playerData;
        List<S_Character> tempSavedCharList = ProfileData.Instance.currentSave.characters.listChars;

        string[] charsGroup = playerData.group.charsGroup;

        // Only the first three group slots are read. The marker "- - -" marks an empty slot, which
        // is skipped with a warning.
        for (int i = 0; i < 3; i++)
        {
            if (charsGroup[i] == "- - -")
            {
                Debug.LogWarning("Item group empty - " + i);
                continue;
            }

            S_Character ch = ProfileData.Instance.currentSave.characters.GetChar(charsGroup[i]);

            // A group tag with no saved character is skipped without a warning.
            if (ch != null)
            {
                GameObject charItem = Instantiate(charUIPref);
                charItem.GetComponent<RectTransform>().SetParent(rectChars, false);

                InvCharItem icharItem = charItem.GetComponent<InvCharItem>();
                icharItem.Init(ch);

                listChars.Add(icharItem);    
            }
        }

        // Then every saved character outside the group is appended, so group members always come
        // first in the list.
        for (int i = 0; i < tempSavedCharList.Count; i++)
        {
            // проверка чара на его нахождение в группе, если не находится добавляем в список
            if (!playerData.CheckInGroup(tempSavedCharList[i].tag))
            {
                GameObject charItem = Instantiate(charUIPref);
                charItem.GetComponent<RectTransform>().SetParent(rectChars, false);

                InvCharItem icharItem = charItem.GetComponent<InvCharItem>();
                icharItem.Init(tempSavedCharList[i]);

                listChars.Add(icharItem);
            }
        }
    }

    public void UpdateCharItem(InvCharItem charItem, InvCharSlotType slotType, InvItem item, bool selChar = false)
    {
        S_Character ch = charItem.s_Character;

        S_Weapon w = ch.GetWeapon();
        S_Device d = ch.GetDevice();
        S_Magic m = ch.GetMagic();

        // The slot is emptied first. For DevMag, both device and magic are unequipped, since they
        // share iconDevMag.
        if (slotType == InvCharSlotType.DevMag)
        {
            if (d != null)
            {
                ProfileData.Instance.GetInventory().DeEqiupItem(d);
            }

            if (m != null)
            {
                ProfileData.Instance.GetInventory().DeEqiupItem(m);
            }
        }

        if (slotType == InvCharSlotType.Weapon)
        {
            if (w != null)
            {
                ProfileData.Instance.GetInventory().DeEqiupItem(w);
            }
        }

        if (slotType == InvCharSlotType.Weapon)
        {

            ProfileData.Instance.GetInventory().EqiupItem(item.sCommon, charItem.s_Character.tag);          

            charItem.iconWeapon.sprite = item.item.icon;

            // selectChar is read even when only selChar is true. The class overload also resets
            // the tab highlights and sets itemType; the plain overload changes neither.
            if (selChar || selectChar)
            {
                UpdateItems(ItemType.Weapon, selectChar.character.charClass);
            }
            else
            {
                UpdateItems(ItemType.Weapon);
            }
        }

        // For DevMag the item's type picks which list to rebuild. An item that is neither Device
        // nor Magic is not equipped, although the slot was already emptied above.
        if (slotType == InvCharSlotType.DevMag)
        {
            if (item.sCommon.type == ItemType.Device)
            {
                ProfileData.Instance.GetInventory().EqiupItem(item.sCommon, charItem.s_Character.tag);

                charItem.iconDevMag.sprite = item.item.icon;

                if (selChar || selectChar)
                {
                    UpdateItems(ItemType.Device, selectChar.character.charClass);
                }
                else
                {
                    UpdateItems(ItemType.Device);
                }
            }

            if (item.sCommon.type == ItemType.Magic)
            {
                ProfileData.Instance.GetInventory().EqiupItem(item.sCommon, charItem.s_Character.tag);

                charItem.iconDevMag.sprite = item.item.icon;

                if (selChar || selectChar)
                {
                    UpdateItems(ItemType.Magic, selectChar.character.charClass);
                }
                else
                {
                    UpdateItems(ItemType.Magic);
                }
            }
        }
    }

    public void DeEquipItem(InvCharItem charItem, InvCharSlotType slotType)
    {
        S_Character ch = charItem.s_Character;

        S_Device d = ch.GetDevice();
        S_Magic m = ch.GetMagic();

        // Only the device/magic slot is emptied here. Any other slotType just refreshes the
        // character's slots.
        if (slotType == InvCharSlotType.DevMag)
        {
            if (m != null)
            {
                ProfileData.Instance.GetInventory().DeEqiupItem(m);

                charItem.iconDevMag.sprite = emptyIcon;

                // The list is rebuilt only when the open tab matches, so the freed item reappears.
                // For example, removing magic while the Weapon tab is open leaves the weapon list
                // untouched.
                if (itemType == ItemType.Magic)
                {
                    if (selectChar)
                    {
                        // Uses the passed character's class, not selectChar's.
                        UpdateItems(itemType, charItem.character.charClass);
                    }
                    else
                    {
                        UpdateItems(itemType);
                    }
                }
            }

            if (d != null)
            {
                ProfileData.Instance.GetInventory().DeEqiupItem(d);

                charItem.iconDevMag.sprite = emptyIcon;

                if (itemType == ItemType.Device)
                {
                    if (selectChar)
                    {
                        UpdateItems(itemType, charItem.character.charClass);
                    }
                    else
                    {
                        UpdateItems(itemType);
                    }
                }
            }
        }

        // Refreshes the character's slot display whether or not anything was removed.
        charItem.UpdateSlots();
    }

    private void ClearChars()
    {
        for (int i = 0; i < listChars.Count; i++)
        {
            Destroy(listChars[i].gameObject);
        }

        listChars.Clear();
    }

    public void SelectChar(InvCharItem charItem, InvCharSlotType charSlot)
    {
        selectChar = charItem;
        selectCharSlot = charSlot;
    }

    public void UpdateItems(ItemType type)
    {
        ClearListItems();

        // The plain overload leaves itemType and the tab highlights unchanged. Trash switches to
        // the trash panel and lists every trash item from ItemsContainer rather than the save
        // inventory.
        if (type != ItemType.Trash)
        {
            goListItem.SetActive(true);
            goListItemTrash.SetActive(false);

            S_Common[] items = ProfileData.Instance.currentSave.inventory.GetItems(type);

            for (int i = 0; i < items.Length; i++)
            {

                // Equipped items are never listed, so an item leaves the list once equipped.
                if (!items[i].isEquipped)
                {
                    GameObject itemGO = Instantiate(itemUIPref);
                    itemGO.GetComponent<InvItem>().Init(items[i]);
                    // The entry is initialised first, then moved under rectItem with
                    // worldPositionStays false.
                    itemGO.GetComponent<RectTransform>().SetParent(rectItem, false);
                    listItems.Add(itemGO);
                }
            } 
        }
        else
        {
            goListItem.SetActive(false);
            goListItemTrash.SetActive(true);

            Trash[] items = ItemsContainer.Instance.GetTrash();

            for (int i = 0; i < items.Length; i++)
            {
                GameObject itemGO = Instantiate(itemTrashUIPref);
                itemGO.GetComponent<InvItem>().Init(items[i]);
                itemGO.GetComponent<RectTransform>().SetParent(rectItemTrash, false);
                listItems.Add(itemGO);
            }
        }
    }

    public void UpdateItems(ItemType type, CharClass charClass)
    {
        // Clears every tab highlight without highlighting a new one, then records the type.
        DeSelect();
        itemType = type;

        ClearListItems();

        // Always shows the regular list, even when type is Trash.
        goListItem.SetActive(true);
        goListItemTrash.SetActive(false);


        S_Common[] items = ProfileData.Instance.currentSave.inventory.GetItems(type);

        for (int i = 0; i < items.Length; i++)
        {
            // Lists the same unequipped items of the type as the plain overload does.
            if (!items[i].isEquipped)
            {
                ItemBase item = ItemsContainer.Instance.GetItem(items[i]);

                GameObject itemGO = Instantiate(itemUIPref);
                itemGO.GetComponent<InvItem>().Init(items[i]);
                itemGO.GetComponent<RectTransform>().SetParent(rectItem, false);
                listItems.Add(itemGO);
            }
        }
    }

    private void ClearListItems()
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is cleared at once so the
            // next entries are tracked on their own.
            Destroy(listItems[i]);
        }

        listItems.Clear();
    }

    public void SetItemToSlot(InvItem item)
    {
        // Equips into the character and slot stored by SelectChar. Without a selection nothing
        // happens.
        if (selectChar)
        {
            UpdateCharItem(selectChar, selectCharSlot, item, true);
        }
    }

    void OnDestroy() {
    }
}

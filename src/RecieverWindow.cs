/*
 * Builds a reward summary panel. OpenThisWindow replaces the single window that WorldManager
 * tracks with a fresh copy of the prefab, zeroes that copy's craft counts and calls UpdateRWin on
 * it. UpdateRWin spawns a material slot for each positive craft count, an equipment slot for each
 * weapon in weaponList and a stone slot for each positive stone counter, then writes the key item
 * and resource texts. Every spawned slot is also kept in allObjectMassive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecieverWindow : MonoBehaviour
{
    public Transform equipment_list;
    public Transform materials_list;
    public Transform sstones_list;

    public recGotItemSlot defaultItemSlot;
    public recGotStonesSlot defaultStonesSlot;
    public RecGotTrashSlot defaultTrashSlot;

    public Text key_item_text;
    public Text hint_botton_text;

    public Text coins_got;
    public Text tokens_got;
    public Text pop_got;

    /// <summary>
    /// Collects every slot that AddCraftItem, AddEquipment and AddStoneSlot spawn.
    /// </summary>
    public List<Object> allObjectMassive = new List<Object>();

    public List<Weapon> weaponList = new List<Weapon>();
    /// <summary>
    /// Indexed by crafting item id. Nothing here grows it, so an id at or past Count throws
    /// ArgumentOutOfRangeException. Example: with 2 at id 3, AddNewCraftItemToList(3, 5) leaves 7.
    /// </summary>
    public List<int> newCraftStuff = new List<int>();
    public List<recGotItemSlot> equipSlots = new List<recGotItemSlot>();

    public string key_item = string.Empty;
    public int reward_coins = 0;
    public int reward_tokens = 0;
    public int reward_pop = 0;

    public int str_stones = 0;
    public int dex_stones = 0;
    public int per_stones = 0;
    public int mnd_stones = 0;

    /// <summary>
    /// Indexed 0 strength, 1 dexterity, 2 perception, 3 mind, as AddStones passes them, so it needs
    /// four entries once all counters are positive.
    /// </summary>
    public List<Sprite> stoneIconPrefabs = new List<Sprite>();

    public void AddNewCraftItemToList(int craftItemId, int craftItemNum)
    {
        newCraftStuff[craftItemId] = newCraftStuff[craftItemId] + craftItemNum;
    }

    public void ClearCraftGains()
    {
        for (int i = 0; i < newCraftStuff.Count; i++)
        {
            newCraftStuff[i] = 0;
        }
    }

    /// <summary>
    /// Only ids with a count above zero get a slot; zero and negative totals are skipped.
    /// </summary>
    void CheckNewCraft()
    {
        for (int i = 0; i < newCraftStuff.Count; i++)
        {
            if (newCraftStuff[i] > 0)
            {
                AddCraftItem(i);
            }
        }
    }

    void AddCraftItem(int itemID)
    {
        RecGotTrashSlot thisTrash = Instantiate(defaultTrashSlot, materials_list);
        thisTrash.SetTrackSlot(itemID);
        allObjectMassive.Add(thisTrash);
    }
    /// <summary>
    /// Overwrites the totals rather than adding to them. Note that the parameter order is coin,
    /// token, pop.
    /// </summary>
    public void AddResourses(int i_coin, int i_token, int i_pop)
    {
        reward_coins = i_coin;
        reward_pop = i_pop;
        reward_tokens = i_token;
    }

    /// <summary>
    /// Every entry of weaponList is shown with the WEAPON type.
    /// </summary>
    void CheckAllEquipment()
    {
        equipSlots.Clear();

        foreach (Weapon item in weaponList)
        {
            AddEquipment(item, rewardType.WEAPON);
        }
    }

    void AddEquipment(Object inItemX, rewardType iTypeX)
    {
        recGotItemSlot tSlot = Instantiate(defaultItemSlot, equipment_list);
        equipSlots.Add(tSlot);
        tSlot.SetSlot(inItemX, iTypeX);
        allObjectMassive.Add(tSlot);
    }

    /// <summary>
    /// The order is fixed, and each index serves as both the icon index and the stone id of the
    /// slot.
    /// </summary>
    void AddStones()
    {

        if (str_stones > 0)
        {
            AddStoneSlot(0, str_stones);
        }

        if (dex_stones > 0)
        {
            AddStoneSlot(1, dex_stones);
        }

        if (per_stones > 0)
        {
            AddStoneSlot(2, per_stones);
        }
        if (mnd_stones > 0)
        {
            AddStoneSlot(3, mnd_stones);
        }

    }

    void AddStoneSlot(int icon_ID, int q_num)
    {
        recGotStonesSlot tStone = Instantiate(defaultStonesSlot, sstones_list);

        Sprite new_sprite = stoneIconPrefabs[icon_ID];

        tStone.SetStoneSlot(q_num, icon_ID, new_sprite);
        allObjectMassive.Add(tStone);
    }

    /// <summary>
    /// Works on the window held by WorldManager, not on this instance. Destroy is deferred to the
    /// end of the frame, so the rest of the method still runs when this instance is the one being
    /// replaced.
    /// </summary>
    public void OpenThisWindow()
    {
        if (WorldManager.Instance.currentRecieverWindow != null)
        {
            Destroy(WorldManager.Instance.currentRecieverWindow.gameObject);
        }

        WorldManager.Instance.currentRecieverWindow = Instantiate(WorldManager.Instance.recieverWindowPrefab, WorldManager.Instance.AllPanesCanvas);
        // The craft counts are zeroed on the new copy before UpdateRWin, so counts stored on the
        // prefab never produce material slots.
        WorldManager.Instance.currentRecieverWindow.ClearCraftGains();
        WorldManager.Instance.currentRecieverWindow.UpdateRWin();

        WorldManager.Instance.currentRecieverWindow.GetComponent<Animator>().Play("RecieverOpen");

    }

    /// <summary>
    /// Like OpenThisWindow, this acts on WorldManager's tracked window rather than on this
    /// instance.
    /// </summary>
    public void ClostThisWindow()
    {
        if (WorldManager.Instance.currentRecieverWindow.gameObject != null)
        {
            Destroy(WorldManager.Instance.currentRecieverWindow.gameObject);
        }

        Debug.Log("Reciever window destroyed.");
    }

    /// <summary>
    /// Resets the craft counts, the stone counters and the resources; weaponList and key_item are
    /// left as they are.
    /// </summary>
    void ClearListAll()
    {
        for (int i = 0; i < newCraftStuff.Count; i++)
        {
            newCraftStuff[i] = 0;
        }

        str_stones = 0;
        dex_stones = 0;
        per_stones = 0;
        mnd_stones = 0;
        reward_coins = 0;
        reward_tokens = 0;
        reward_pop = 0;

    }

    /// <summary>
    /// Spawns slots in the order materials, equipment, stones, then sets the texts and blanks the
    /// hint line.
    /// </summary>
    public void UpdateRWin()
    {
        CheckNewCraft();
        CheckAllEquipment();
        AddStones();

        key_item_text.text = key_item;
        hint_botton_text.text = string.Empty;

        coins_got.text = reward_coins.ToString();
        tokens_got.text = reward_tokens.ToString();
        pop_got.text = reward_pop.ToString();

    }
}

/// <summary>
/// Serializable, so Unity can show and store it in the inspector wherever it is used as a field.
/// </summary>
[System.Serializable]
public class blueprintItem
{
    public string bBlueprintName;
    public sNum bConent;
    public Sprite bIcon;
}

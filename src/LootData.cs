using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a defeated character leaves (Character.looter).
/// money_counter is its coin share, summed by XpManager.CountLootMoney. LootThis gives the rest to
/// the player and lists it in the open loot window (WorldManager.currentRecieverWindow):
/// resources[i] pieces of craft material i, stones[i] S-stones of stat i (0 STR, 1 DEX, 2 PER,
/// 3 MND, the window's order) and blueprints, shown as the window's key item.
/// </summary>
public class LootData : ScriptableObject
{
    public int money_counter;
    public List<int> resources = new List<int>();
    public List<int> stones = new List<int>();
    public List<sNum> blueprints = new List<sNum>();

    public void LootThis(Character c)
    {
        RecieverWindow window = WorldManager.Instance.currentRecieverWindow;
        for (int i = 0; i < resources.Count; i++)
        {
            if (resources[i] > 0)
            {
                SaveLoad.Instance.allResourcesSaved[i] += resources[i];
                window.AddNewCraftItemToList(i, resources[i]);
            }
        }
        for (int i = 0; i < stones.Count; i++)
        {
            switch (i)
            {
                case 0:
                    SaveLoad.STR_stone += stones[i];
                    window.str_stones += stones[i];
                    break;
                case 1:
                    SaveLoad.DEX_stone += stones[i];
                    window.dex_stones += stones[i];
                    break;
                case 2:
                    SaveLoad.PER_store += stones[i];
                    window.per_stones += stones[i];
                    break;
                case 3:
                    SaveLoad.MND_stone += stones[i];
                    window.mnd_stones += stones[i];
                    break;
            }
        }
        foreach (sNum blueprint in blueprints)
        {
            WorldManager.Instance.ChangeSnum(SaveLoad.Instance.Blueprints, blueprint.sNumID, blueprint.sNumAmount, false);
            window.key_item += blueprint.sNumID + " x" + blueprint.sNumAmount + ". ";
        }
    }
}

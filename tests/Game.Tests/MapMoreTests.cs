/*
 * Exercises the Map mode's windows from a Map session: dragging items between the bag and
 * character slots, the trader, the stranger's event with save slots, and the logbook pages. Screen
 * diffs from Session.Do mark lines that appear with + and vanish with -, and an empty result means
 * the action changed nothing. Money, inventory and character data are read from ProfileData,
 * CharacterContainer and CharInfoManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Map mode's windows: the bag, trade, hero info and the logbook.</summary>
public class MapMoreTests
{
    [Fact]
    public void DraggingEquipsOnlyIntoAFittingSlotAndOffAgainAndAQuickSaleTakesAPotion()
    {
        using (new GameDir())
        {
            Session s = MapTests.Map();
            s.Do("click OpenBag");
            // Before anything is put in the device slot, dragging it to the bag must change
            // nothing.
            Assert.Equal("", s.Do("drag DevMagWorldSlayer BagList"));
            // Dropping the bow on WorldSlayer's weapon slot swaps it in, and the replaced Iron
            // sword appears in the list, which the next drag gives to Mira.
            string shown = s.Do("drag DragIcon WeaponWorldSlayer");
            Assert.Contains("+             slotName: Hunting bow", shown);
            Assert.Contains("+             name: Iron sword", shown);
            Assert.Equal("Hunting bow", CharacterContainer.Instance.GetCharacterByTag("WorldSlayer").weaponGame.name);
            s.Do("drag DragIcon WeaponMira");
            Assert.Equal("Iron sword", CharacterContainer.Instance.GetCharacterByTag("Mira").weaponGame.name);

            s.Do("click TabDevices");
            // A device dragged onto a weapon slot doesn't fit, so the screen stays the same.
            Assert.Equal("", s.Do("drag DragIcon WeaponWorldSlayer"));
            shown = s.Do("drag DragIcon DevMagWorldSlayer");
            Assert.Contains("+             slotName: Grapple hook", shown);
            shown = s.Do("drag DevMagWorldSlayer BagList");
            Assert.Contains("-             slotName: Grapple hook", shown);
            Assert.Null(CharacterContainer.Instance.GetCharacterByTag("WorldSlayer").deviceGame);

            s.Do("click TabConsumables");
            // Selling one of three potions leaves a count of 2 and lifts the starting 300 money to
            // 320.
            Assert.Contains("-             level: Count:   3", s.Do("click Sell Healing potion"));
            Assert.Equal(2, ProfileData.Instance.GetInventory().listConsumable[0].count);
            Assert.Equal(320, ProfileData.Instance.currentSave.money);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheTraderSellsAndBuysBackButNotBeyondTheMoney()
    {
        using (new GameDir())
        {
            Session s = MapTests.Map();
            s.Do("click SpotEast");
            s.Do("wait 4");
            s.Do("click TownButton");
            s.Do("click Buy");
            s.Do("click Iron sword");
            s.Do("click Iron sword");
            // Iron sword costs 114, so 300 - 114 = 186 remains; War axe at 950 exceeds that, and
            // Deal stays disabled.
            Assert.Contains("textCost: Cost : 114", s.Screen());
            s.Do("click Deal");
            s.Do("click Yes");
            Assert.Contains("textMoney: Money : 186", s.Screen());
            Assert.Equal(2, ProfileData.Instance.GetInventory().listWeapon.Count(w => w.tag == "iron_sword"));
            s.Do("click War axe");
            s.Do("click War axe");
            Assert.Contains("textCost: Cost : 950", s.Screen());
            Assert.Contains("<Deal> (disabled)", s.Screen());
            s.Do("click TradeClose");

            s.Do("click Sell");
            s.Do("click Hunting bow");
            s.Do("click Hunting bow");
            s.Do("click Deal");
            s.Do("click Yes");
            // Selling the Hunting bow adds 50 (186 + 50 = 236); buying it back costs 86, leaving
            // 150.
            Assert.Equal(236, ProfileData.Instance.currentSave.money);
            s.Do("click TradeClose");

            s.Do("click Buy");
            s.Do("click Hunting bow");
            s.Do("click Hunting bow");
            s.Do("click Deal");
            s.Do("click Yes");
            Assert.Equal(150, ProfileData.Instance.currentSave.money);
            Assert.Contains(ProfileData.Instance.GetInventory().listWeapon, w => w.tag == "hunting_bow");
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheStrangerUnlocksMirasPastAndASlotKeepsIt()
    {
        using (new GameDir())
        {
            Session s = MapTests.Map();
            // Slot 1 keeps the state before the event and slot 0 the state after it; loading each
            // shows whether Mira's description has the added line.
            ProfileData.Instance.SaveData(1);
            s.Do("click SpotRoad");
            s.Do("wait 4");
            s.Do("click Listen");
            s.Do("wait 0.5");
            Assert.Contains("Her sister carried the iron sword.", CharInfoManager.Instance.GetCharInfoData("Mira").allDescription);
            Assert.Equal(QuestState.Done, ProfileData.Instance.GetQuestState("stranger"));
            Assert.True(ProfileData.Instance.globalVars.vars.GetVar("met_stranger").vBool);
            ProfileData.Instance.SaveData(0);

            ProfileData.Instance.LoadData(1);
            Assert.DoesNotContain("Her sister", CharInfoManager.Instance.GetCharInfoData("Mira").allDescription);
            ProfileData.Instance.LoadData(0);
            Assert.Contains("Her sister carried the iron sword.", CharInfoManager.Instance.GetCharInfoData("Mira").allDescription);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheLogbookPagesListTheirEntriesAndShowTheClickedOne()
    {
        using (new GameDir())
        {
            Session s = MapTests.Map();
            s.Do("click OpenLog");
            string[] pages = { "LogChars", "LogInfo", "LogKeyItems", "LogAeternum" };
            string[] entries = { "Mira", "Ashen Coast", "Brass Key", "Aexecuter" };
            string[] shown = { "A sorceress without a past.", "The shore west of the meadow.", "Opens the harbour gate.", "A servant of the Aeternum." };
            for (int i = 0; i < pages.Length; i++)
            {
                s.Do("click " + pages[i]);
                // Only the LogInfo page, index 1, gets a sub-tab click first; after Sub2 the
                // Corruption item must be gone.
                if (i == 1) Assert.Contains("-               itemText: Corruption", s.Do("click Sub2"));
                Assert.Contains("+           textDescription: " + shown[i], s.Do("click " + entries[i]));
            }
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

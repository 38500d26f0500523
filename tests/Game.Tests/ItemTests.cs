/*
 * Drives the Rin item systems through Session commands: equipping from the character sheet, market
 * searches and purchases, selling, crafting from blueprints and resources, and the first event's
 * chest. Each test runs in its own GameDir and changes state in a setup lambda or through clicks.
 * It then checks screen text and game state. A later main Session shows what was kept, and a
 * closing Engine.ExceptionCount of zero shows that nothing threw.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// Prefab paths are relative to the Rin/InvPrefabs resources folder, so callers pass only
    /// category and file.
    /// </summary>
    static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>("Rin/InvPrefabs/" + path);
    }

    /// <summary>
    /// The asserts treat the first player character slot as the one the sheet equips; the cast
    /// throws if that slot holds another type.
    /// </summary>
    static Character Rin()
    {
        return (Character)eMachine.Instance.charSlots_Player[0];
    }

    [Fact]
    public void TheSheetEquipsAWeaponADeviceAndAMagicWithTheirDescriptions()
    {
        using (new GameDir())
        {
            Session s = CrewTests.Menu(() =>
            {
                eGenerator.Instance.AddInvWeapon(Load<Weapon>("Weapons/boarding_axe"));
                eGenerator.Instance.AddInvDevice(Load<Device>("Device/smoke_bomb"));
                eGenerator.Instance.AddInvMagic(Load<Magic>("Magic/spark_charm"));
            });
            s.Do("click Info");
            s.Do("click Weapons");
            s.Do("click Boarding axe");
            Assert.Contains("weaponName: Boarding axe", s.Screen());
            Assert.Contains("ItemDesc: A common STR-based weapon. Damage: 100 %", s.Screen());
            s.Do("click Devices");
            s.Do("click Smoke bomb");
            Assert.Contains("magTechName: Smoke bomb", s.Screen());
            Assert.Contains("ItemDesc: A common DEX-based device.", s.Screen());
            s.Do("click Magic");
            s.Do("click Spark charm");
            Assert.Contains("w_name_info: Spark charm", s.Screen());
            s.Do("click CloseSheet");

            // A fresh main session after closing the sheet checks that the three choices were
            // kept, not just shown.
            new Session("main");
            Assert.Equal("Boarding axe", Rin().weapon.name);
            Assert.Equal("Smoke bomb", Rin().device.name);
            Assert.Equal("Spark charm", Rin().magic.name);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ASearchCostsEnergyAndAPurchaseCoinsUntilTheyRunShort()
    {
        using (new GameDir())
        {
            Session s = CrewTests.Menu(() => SaveLoad.Coins = 100000);
            s.Do("click Market");
            s.Do("click Search");
            s.Do("wait 1");
            // Energy starts at 10, as NewGameTests asserts for a new game, so each search costs
            // one: 9 here and 8 after the second.
            Assert.Equal(9, SaveLoad.Energy);
            BuyItemFastStore[] wares = Object.FindObjectsOfType<BuyItemFastStore>();
            s.Do("click Buy " + wares[0].NameText.text);
            // The purchase takes TruePrice from the 100000 coins set above, and the bought weapon
            // must appear by name among the standard weapon slots.
            Assert.Equal(100000 - wares[0].TruePrice, SaveLoad.Coins);
            Assert.Contains(eMachine.Instance.standartWaeponSlots_Player, w => ((Weapon)w).name == wares[0].WeaponName);
            SaveLoad.Coins = 10;
            // With 10 coins left the refusal names the shortfall, TruePrice minus 10; for example
            // a price of 250 asks for 240 more.
            Assert.Contains("theText: Not enough coins! You need " + (wares[1].TruePrice - 10) + " more.", s.Do("click Buy " + wares[1].NameText.text));
            s.Do("click Search");
            s.Do("wait 1");
            Assert.Equal(8, SaveLoad.Energy);
            // A new search replaces the old wares: Unity's overloaded equality makes a destroyed
            // component compare equal to null, while new ones must exist.
            Assert.True(wares[1] == null);
            Assert.NotEmpty(Object.FindObjectsOfType<BuyItemFastStore>());
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SelectedItemsSellForTheTotalsShown()
    {
        using (new GameDir())
        {
            Session s = CrewTests.Menu(() =>
            {
                eGenerator.Instance.AddInvWeapon(Load<Weapon>("Weapons/boarding_axe"));
                eGenerator.Instance.AddInvWeapon(Load<Weapon>("Weapons/musket"));
                ((Weapon)eMachine.Instance.weaponSlots_Player[0]).eClone(Load<Weapon>("Weapons/forged_cutlass"));
            });
            s.Do("click Sell");
            Assert.Contains("ItemsCount: Crafted weapons: 1/30", s.Screen());
            s.Do("click Forged cutlass");
            Assert.Contains("TotalTokens: 2", s.Screen());
            s.Do("click SellAll");
            s.Do("click CatWeapons");
            Assert.Contains("theText: Can't sell! It's used by a character.", s.Do("click Rusty sword"));
            s.Do("click Boarding axe");
            s.Do("click Musket");
            Assert.Contains("TotalCoins: 100", s.Screen());
            s.Do("click SellAll");
            Assert.Contains("ItemsCount: Weapons: 1/60", s.Screen());
            // From the new-game start of 5000 coins and 50 tokens: Boarding axe and Musket bring
            // 100, giving 5100, and the crafted cutlass brings 2 tokens, giving 52. The refused
            // Rusty sword is the one weapon left.
            Assert.Equal(5100, SaveLoad.Coins);
            Assert.Equal(52, SaveLoad.Tokens);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>
    /// Two Cutlass blueprints and 20 of the first resource, more than the 16 the recipe shows.
    /// </summary>
    static void CraftStock()
    {
        SaveLoad.Instance.Blueprints.Add(new sNum { sNumID = "Cutlass blueprint", sNumAmount = 2 });
        SaveLoad.Instance.allResourcesSaved[0] = 20;
    }

    [Fact]
    public void AWeaponIsCraftedFromABlueprintAndResourcesAndALockedOneIsRefused()
    {
        using (new GameDir())
        {
            Session s = CrewTests.Menu(CraftStock);
            s.Do("click Close");
            s.Do("click Workshop");
            // Stars2 and Slash choose the star level and the action; the asserts below expect two
            // stars and the actions cleave and slash.
            s.Do("click Stars2");
            s.Do("click Slot2");
            s.Do("click Slash");
            s.Do("click CloseBook");
            Assert.Contains("resNum: 20/16", s.Screen());
            s.Do("click DoCraft");
            Assert.Contains("DoneWeaponName: And... done! You have crafted a [", s.Screen());
            s.Do("click NextRecipe");
            Assert.Contains("Lock: Locked: you have no blueprint of this weapon.", s.Screen());
            Assert.Equal("DoCraft is disabled", s.Do("click DoCraft"));
            s.Do("click ExitCraft");
            Assert.Contains("<DoCraft> (disabled)", s.Do("click Workshop"));

            new Session("main");
            Weapon made = (Weapon)eMachine.Instance.weaponSlots_Player[0];
            Assert.Equal(1.25f, made.Damage);
            Assert.Equal(2, made.starz);
            Assert.Equal(new[] { "cleave", "slash" }, made.actions.ConvertAll(a => a.tag));
            // One craft spends 16 of the 20 resources, leaving 4, and the blueprint count falls
            // from 2 to 0.
            Assert.Equal(4, SaveLoad.Instance.allResourcesSaved[0]);
            Assert.Equal(0, SaveLoad.Instance.Blueprints[0].sNumAmount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void NoCraftIsChargedWithoutAFreeCraftedSlot()
    {
        using (new GameDir())
        {
            Session s = CrewTests.Menu(CraftStock);
            s.Do("click Close");
            s.Do("click Workshop");
            // Renaming every crafted weapon slot is how this test leaves no free one; DoCraft must
            // then charge neither resources nor blueprints.
            foreach (Weapon w in eMachine.Instance.weaponSlots_Player)
                w.name = "Old blade";
            s.Do("click DoCraft");
            Assert.Equal(20, SaveLoad.Instance.allResourcesSaved[0]);
            Assert.Equal(2, SaveLoad.Instance.Blueprints[0].sNumAmount);
        }
    }

    [Fact]
    public void TheChestOfTheFirstEventListsAndGivesItsReward()
    {
        using (new GameDir())
        {
            Session s = StoryTests.FirstEvent();
            string shown = s.Do("click Chest(Clone)");
            // The chest adds 15000 coins to the starting 5000, giving the 20000 asserted below,
            // plus 20 tokens and a pop_got of 0.
            Assert.Contains("coins_got: 15000", shown);
            Assert.Contains("tokens_got: 20", shown);
            Assert.Contains("pop_got: 0", shown);
            Assert.Equal(20000, SaveLoad.Coins);
            s.Do("click CloseRewards");
            Assert.Equal("", s.Do("click Chest(Clone)"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

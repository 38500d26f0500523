/*
 * Tests the crew menus: team membership, hiring by draw or card shop, the old roster's paging, a
 * full roster, firing with stones installed, and stat stones with their upgrades. Menu builds a
 * saved game with Rin plus any setup, continues it and opens the crew menu. Each test acts through
 * clicks, then usually starts a new main session to check what the save kept, and ends by
 * asserting that no engine exception occurred.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CrewTests
{
    /// <summary>A saved game with Rin (and what setup adds), continued, with the game menu open on the crew.</summary>
    public static Session Menu(Action setup = null)
    {
        GameDir.SaveAGame(() =>
        {
            eGenerator.Instance.CreateFirstCharacter();
            SaveLoad.NewGame = false;
            if (setup != null) setup();
        });
        Session s = new Session("main");
        s.Do("click Continue");
        s.Do("click Menu");
        return s;
    }

    static void Deckhand()
    {
        eGenerator.Instance.CreateCompanion(Resources.Load<Character>("Rin/CharPrefs/deckhand"));
    }

    static Character Slot(int i)
    {
        return (Character)eMachine.Instance.charSlots_Player[i];
    }

    [Fact]
    public void TheTeamTakesCrewFromTheRosterAndIsSaved()
    {
        using (new GameDir())
        {
            Session s = Menu(Deckhand);
            // Two of the thirty roster places are taken, by Rin and the deckhand.
            Assert.Contains("charCount: 2/30", s.Screen());
            s.Do("click AddToTeam");
            s.Do("click AddToTeam");
            // After two adds and a removal, the reload below finds the first team slot empty and
            // the deckhand's tag in the second.
            s.Do("click RemoveFromTeam");
            s.Do("click Info");
            Assert.Contains("charName: Rin", s.Screen());
            // The "+" prefix matches a line that appears in the click's output, here the
            // deckhand's name after NextChar.
            Assert.Contains("+       charName: Deckhand", s.Do("click NextChar"));

            new Session("main");
            Assert.Equal("", SaveLoad.inTeam1);
            Assert.Equal("p_char02", SaveLoad.inTeam2);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ADrawIsPaidOnlyWithEnoughCoinsAndAHireJoinsTheRoster()
    {
        using (new GameDir())
        {
            Session s = Menu(() => SaveLoad.Coins = 1500);
            s.Do("click Recruit");
            Assert.Contains("CommonDropChance: (chance: 47.5%)", s.Screen());
            s.Do("click DrawForCoins");
            // A draw costs 1000 and is paid at once: 1500 drops to 500 before the hire is decided.
            Assert.Equal(500, SaveLoad.Coins);
            s.Do("click Hire");
            Assert.Contains("is now in your crew. 1000 coins spent.", s.Screen());
            // At 500 coins a second draw is refused.
            Assert.Contains("theText: Not enough coins.", s.Do("click DrawForCoins"));
            SaveLoad.Coins = 1000;
            s.Do("click DrawForCoins");
            s.Do("click Decline");
            // Declining does not refund: 1000 minus the 1000 draw leaves 0, and the 500 comes only
            // from the earlier hire's change.
            Assert.Equal(500, SaveLoad.Coins);

            new Session("main");
            Assert.Equal(2, RecruitManager.CountCrewMembers());
            Assert.Equal(500, SaveLoad.Coins);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ThePirateCardShopHiresIntoTheLoadedSaveAndTheOldRosterPagesIt()
    {
        using (new GameDir())
        {
            Session s = Menu();
            s.Do("click Close");
            s.Do("click Cabin");
            s.Do("click PirateCards");
            Assert.DoesNotContain("<Decline>", s.Screen());
            Assert.Contains("<Hire>", s.Do("click BuyCard"));
            // The first card costs 1000 of the starting 5000.
            Assert.Equal(4000, SaveLoad.Coins);
            CardShop shop = UnityEngine.Object.FindObjectOfType<CardShop>();
            // The number of lit stars on the shop matches the star rating of the character it
            // made.
            Assert.Equal(shop.Starz.Count(star => star.activeSelf), shop.LastMadeChar.starz);
            Assert.Contains("+         charCount: Characters: 2/30", s.Do("click Hire"));
            Assert.Contains("nothing named Decline", s.Do("click Decline"));
            string hired = shop.LastMadeChar.name;
            s.Do("click BuyCard");
            s.Do("click Decline");
            Assert.Contains("nothing named Hire", s.Do("click Hire"));
            // The second card took a further 500, and declining it returned nothing.
            Assert.Equal(3500, SaveLoad.Coins);
            s.Do("click ShopBack");
            s.Do("click OldRoster");
            Assert.Contains("char_name: " + hired, s.Screen());
            s.Do("click PageNext");
            Assert.Contains("-             char_name: " + hired, s.Do("wait 0.5"));
            Assert.Contains("current_page: Page 2/5", s.Screen());
            // Paging runs 2, 3, 4, 5 and wraps back to 1.
            foreach (string page in new[] { "3", "4", "5", "1" })
            {
                s.Do("click PageNext");
                Assert.Contains("current_page: Page " + page + "/5", s.Do("wait 0.5"));
            }
            s.Do("click PagePrev");
            // Going back from page 1 wraps to page 5; the next click returns to page 1, where the
            // hired character is added.
            Assert.Contains("current_page: Page 5/5", s.Do("wait 0.5"));
            s.Do("click PageNext");
            s.Do("wait 0.5");
            s.Do("click Add " + hired);

            // A reload shows the welcome text, and the hire sits in slot 1 and in the first team
            // place.
            Assert.Contains("welcomeMessage: Welcome back, Ayla", new Session("main").Screen());
            Assert.Equal(3500, SaveLoad.Coins);
            Assert.Equal("Rin", Slot(0).name);
            Assert.Equal(hired, Slot(1).name);
            Assert.Equal(Slot(1).charTag, SaveLoad.inTeam1);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AFullRosterRefusesTheDrawWithoutTakingTheCoinsAndAJoiningCompanion()
    {
        using (new GameDir())
        {
            Session s = Menu();
            s.Do("click Recruit");
            foreach (Character c in eMachine.Instance.charSlots_Player)
                if (c.name == "") c.name = "Filler";
            Assert.Contains("theText: Your roster is full.", s.Do("click DrawForCoins"));
            // The refused draw leaves the starting 5000 coins untouched.
            Assert.Equal(5000, SaveLoad.Coins);
            eGenerator.Instance.CreateCompanion(Resources.Load<Character>("Rin/CharPrefs/Battle/kai"));
            // A companion created while the roster is full does not join the team.
            Assert.DoesNotContain(RinTeamManager.Instance.inTeam, c => c.name == "Kai");
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void FiringDeStonesPaysAsTheWindowSaysAndIsSaved()
    {
        using (new GameDir())
        {
            Session s = Menu(() =>
            {
                Deckhand();
                // The two learned stones on the deckhand are what the window prices at 9 coins and
                // 2 tokens.
                Slot(1).pData.crLearned = 2;
                SaveLoad.inTeam1 = "p_char01";
            });
            s.Do("click Dismiss");
            s.Do("click Fire");
            string window = s.Screen();
            Assert.Contains("WindowText: This character has some S-stones installed. DeStone this character and fire him?", window);
            Assert.Contains("CoinCost: 9", window);
            Assert.Contains("TokenCost: 2", window);
            s.Do("click Yes");
            Assert.Contains("theText: Deckhand is no longer in your crew.", s.Screen());
            Assert.Contains("charCount: Characters: 1/30", s.Screen());

            new Session("main");
            Assert.Equal(1, RecruitManager.CountCrewMembers());
            // 5000 + 9 coins and 50 + 2 tokens: firing pays out what the window showed.
            Assert.Equal(5009, SaveLoad.Coins);
            Assert.Equal(52, SaveLoad.Tokens);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AStoneRaisesAStatUntilNoneOrNoUpgradeIsLeftAndTokensBuyAnother()
    {
        using (new GameDir())
        {
            Session s = Menu(() =>
            {
                Deckhand();
                SaveLoad.STR_stone = 1;
                // Rank 2 gives Rin two upgrades, so the second stone below uses them up at 0/2.
                Slot(0).pData.rank = 2;
            });
            s.Do("click Info");
            s.Do("click Upgrade");
            Assert.Contains("STRStones: 1", s.Screen());
            s.Do("click UpSTR");
            // One stone adds one point of strength, and the stone count drops to 0.
            Assert.Contains("strength: 7", s.Screen());
            Assert.Contains("STRStones: 0", s.Screen());
            Assert.Equal("UpSTR is disabled", s.Do("click UpSTR"));
            s.Do("click BuySTR");
            s.Do("click ConfirmBuy");
            Assert.Equal(1, SaveLoad.STR_stone);
            // Buying a stone costs 5 tokens, taking 50 down to 45.
            Assert.Equal(45, SaveLoad.Tokens);
            s.Do("click Upgrade");
            s.Do("click UpSTR");
            Assert.Contains("upgrades: 0/2", s.Screen());
            Assert.Equal("Upgrade is disabled", s.Do("click Upgrade"));
            // The deckhand still has upgrades, so NextChar brings the Upgrade button back.
            Assert.Contains("+       <Upgrade>", s.Do("click NextChar"));
            s.Do("click Upgrade");
            Assert.Contains("-         <CloseUpgrades>", s.Do("click NextChar"));
            s.Do("click CloseSheet");
            s.Do("click Info");
            Assert.Equal("Upgrade is disabled", s.Do("click Upgrade"));

            new Session("main");
            // Two stones put into upgrades leave Rin's modified strength at 8 after the reload.
            Assert.Equal(8, Slot(0).modSTR());
            Assert.Equal(0, SaveLoad.STR_stone);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}

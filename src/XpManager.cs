/*
 * Awards experience and loot after a battle through battleController, which must be set before any
 * call. GiveXpToAllInBattle stores each ally's previous XP and rank. It then adds XP earned from
 * the defeated list to living allies and turns any overflow into rank-ups. The loot methods either
 * sum money counters or let each defeated hero's looter process it, then refresh the receiver
 * window.
 */
using System.Collections.Generic;
using UnityEngine;



public class XpManager
{
    public BattleController battleController;



    public void GiveXpToAllInBattle()
    {

        foreach (HeroController ally in battleController.GetAlies())
        {
            ally.hero.Hero.pData.prevXP = ally.hero.Hero.pData.xp_kills;
            ally.hero.Hero.pData.prevRank = ally.hero.Hero.pData.rank;
            GiveXpInBattle(ally);

            //carry out of range
            int maxXp = ally.hero.Hero.pData.rank * 15;
            while (ally.hero.Hero.pData.xp_kills > maxXp)
            {
                ally.hero.Hero.pData.xp_kills = ally.hero.Hero.pData.xp_kills - maxXp;
                ally.hero.Hero.pData.rank++;
            }
        }

    }

    public void GiveXpInBattle(HeroController hero) 
    {
        if (!hero.IsDead()) 
        {
            // Dead heroes get 0 for the last battle and no relation change.
            hero.hero.Hero.pData.xpLastBattle = CalculateXp(hero, battleController.GetDefetedHeroes());
            hero.hero.Hero.pData.xp_kills += hero.hero.Hero.pData.xpLastBattle;
            PersonalData.ChangeRelation(hero.hero.Hero, 1);
        }
        else
        {
            hero.hero.Hero.pData.xpLastBattle = 0;
        }
    }



    public int CountLootMoney(List<BattleHero> defeatedHeroes) 
    {

        int wonParts = 0;
        foreach (BattleHero bh in defeatedHeroes)
        {
            wonParts += bh.Hero.looter.money_counter;

        }

        return wonParts;

    }

    public void CountLootForAll(List<BattleHero> defeatedHeroes)
    {
        // The window is opened before looting and refreshed afterwards, so every LootThis call
        // runs in between.
        WorldManager.Instance.recieverWindowPrefab.OpenThisWindow();
        int heroCount = 0;
        foreach (BattleHero bh in defeatedHeroes)

        {
            heroCount++;
            bh.Hero.looter.LootThis(bh.Hero);
        }
        Debug.Log(heroCount + " heroes in the list");
        WorldManager.Instance.currentRecieverWindow.UpdateRWin();
        

    }

    public string CountLootMain(List<BattleHero> defeatedHeroes) 
    {
        return "error";
    }

    int CalculateXp(HeroController hero, List<BattleHero> defeatedHeroes)
    {
        int xp = 0;
        foreach (BattleHero bh in defeatedHeroes)
        {
            // Defeated heroes without personal data add their baseLevel; otherwise their rank is
            // added whichever way it compares with this hero's rank, so defeating ranks 3 and 1
            // gives 4.
            if (bh.Hero.pData == null)
            {
                xp += bh.Hero.baseLevel;
            }
            else if (bh.Hero.pData.rank >= hero.hero.Hero.pData.rank)
            {
                xp += bh.Hero.pData.rank;
            }
            else
            {
                xp += bh.Hero.pData.rank;
            }

        }

        return xp;
           

    }


}

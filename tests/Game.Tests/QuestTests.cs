/*
 * Checks quests: the bosun quest through dialog clicks and its entry in the quest log after
 * Continue, and the completion rules of several conditions added with AddQuickQuest.
 */
using UnityEngine;
using Xunit;

public class QuestTests
{
    [Fact]
    public void TheBosunQuestIsLoggedDoneAfterTheTalkAndSurvivesALoad()
    {
        using (new GameDir())
        {
            Session s = StoryTests.FirstEvent();
            foreach (string c in new[] { "click SayDialog", "click SayDialog", "click SayDialog", "click Refuse", "click SayDialog" })
                s.Do(c);
            // Refusing in the first dialog doesn't finish the quest; talking to the bosun
            // afterwards does.
            Assert.False(QuestManager.questCompleted("meet_bosun"));
            foreach (string c in new[] { "click Bosun(Clone)", "click Talk", "click SayDialog", "click SayDialog" })
                s.Do(c);
            Assert.Contains("StoryText: Good, the captain sent you.", s.Screen());
            s.Do("click SayDialog");
            s.Do("click Exit");
            s.Do("wait 2");

            s = new Session("main");
            s.Do("click Continue");
            s.Do("click Menu");
            s.Do("click Quests");
            string screen = s.Screen();
            Assert.Contains("Name: Meet the bosun", screen);
            Assert.Contains("Done: done", screen);
            Assert.Contains("Description: Bosun Harl keeps the crew in line.", screen);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void EachConditionFamilyCountsFromWhereTheQuestWasTakenAndADuplicateIsRefused()
    {
        using (new GameDir())
        {
            new Session("main");
            WorldManager.Instance.ChangeGlobalSnum("trust", 5, true);
            eGenerator.Instance.CreateFirstCharacter();
            foreach (string id in new[] { "earn_trust", "gather_iron", "keep_blade", "first_plan", "rat_hunt", "find_rin", "earn_trust" })
                QuestManager.Instance.AddQuickQuest(id);
            // Seven ids with earn_trust twice give six quests, because the duplicate is refused.
            Assert.Equal(6, SaveLoad.Instance.AllQuests.Count);
            Assert.False(QuestManager.questCompleted("earn_trust"));
            // Trust already at 5 when the quest was taken doesn't complete it; adding 3 afterwards
            // does.
            WorldManager.Instance.ChangeGlobalSnum("trust", 3, false);
            Assert.True(QuestManager.questCompleted("earn_trust"));

            Assert.True(QuestManager.questCompleted("keep_blade"));
            Assert.True(QuestManager.questCompleted("find_rin"));
            // keep_blade holds while the rusty sword is owned; taking it away reopens the quest.
            Assert.True(QuestManager.TakeWeaponFromPlayer("rusty_sword", 1));
            Assert.False(QuestManager.questCompleted("keep_blade"));

            Assert.False(QuestManager.questCompleted("first_plan"));
            // A bp_blade blueprint added after first_plan was taken completes it.
            SaveLoad.Instance.Blueprints.Add(new sNum { sNumID = "bp_blade", sNumAmount = 1 });
            Assert.True(QuestManager.questCompleted("first_plan"));
            SaveLoad.Instance.Kills.Add(new sNum { sNumID = "bilge_rat", sNumAmount = 4 });
            // Four kills are not enough for rat_hunt.
            Assert.False(QuestManager.questCompleted("rat_hunt"));
        }
    }
}

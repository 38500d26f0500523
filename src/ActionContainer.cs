using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One action category button of the combat menu (weapon, device, magic, skill or items). Its
/// button (ShowActions) loads the category's actions into the action pad.
/// </summary>
public class ActionContainer : MonoBehaviour
{
    public enum Category
    {
        Weapon,
        Device,
        Magic,
        Skill,
        Items
    }

    public Category category;
    public Button button;
    private List<HeroDataModel.Action> actions = new List<HeroDataModel.Action>();

    /// <summary>
    /// Refreshes the category for the fighter whose turn begins: usable only on a player turn and
    /// when the fighter has actions here.
    /// </summary>
    public void InstalVPad()
    {
        HeroController hc = BattleController.Instance.currentActiveHero;
        actions = GetActions(hc);
        button.interactable = hc.IsHero() && actions.Count > 0;
    }

    /// <summary>
    /// The category button: shows the actions on the pad.
    /// </summary>
    public void ShowActions()
    {
        CombatMenu menu = MonoSingleton<CombatMenu>.Inst;
        menu.TheVPad.LoadVPad(actions);
        if (category == Category.Weapon && menu.menuTutorial != null && menu.menuTutorial.onSelectWeapon != null)
        {
            menu.menuTutorial.onSelectWeapon();
        }
    }

    private List<HeroDataModel.Action> GetActions(HeroController hc)
    {
        BattleHero hero = hc.hero;
        List<HeroDataModel.Action> list = new List<HeroDataModel.Action>();
        switch (category)
        {
            case Category.Weapon:
                if (hero.Weapon != null)
                {
                    list.AddRange(hero.Weapon.weapon.actions);
                }
                break;
            case Category.Device:
                if (hero.device != null)
                {
                    list.AddRange(hero.device.Device.actions);
                }
                break;
            case Category.Magic:
                if (hero.battleMagic != null)
                {
                    list.AddRange(hero.battleMagic.magic.actions);
                }
                break;
            case Category.Skill:
                if (hero.battleSkill != null)
                {
                    list.AddRange(hero.battleSkill.skill.actions);
                }
                break;
            case Category.Items:
                if (hc.itemContainer != null)
                {
                    foreach (BattleItem item in hc.itemContainer.items)
                    {
                        list.Add(item.Item.Action);
                    }
                }
                break;
        }
        return list;
    }
}

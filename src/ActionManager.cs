using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns an action into the attack routine that plays it.
/// </summary>
public static class ActionManager
{
    /// <summary>
    /// Finds or adds on the fighter the AttackController subclass named by action.controllerName
    /// and prepares it for this action. targets may be null; callers set them afterwards.
    /// </summary>
    public static AttackController SelectAttack(HeroController hero, List<GameObject> targets, HeroDataModel.Action action)
    {
        Type type = Type.GetType(action.controllerName);
        AttackController attack = null;
        foreach (AttackController controller in hero.gameObject.GetComponents<AttackController>())
        {
            if (controller.GetType() == type)
            {
                attack = controller;
            }
        }
        if (attack == null)
        {
            attack = (AttackController)hero.gameObject.AddComponent(type);
        }
        attack.InitAttack(hero.animator, targets, hero, action);
        attack.battleCenterPosition = hero.battleController.stageCentre.position;
        return attack;
    }
}

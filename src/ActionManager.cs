using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Turns an action into the attack routine that plays it.
/// </summary>
public static class ActionManager
{
    /// <summary>
    /// Finds or adds on the fighter the AttackController subclass named by action.controllerName
    /// and prepares it for this action. targets may be null; callers set them afterwards. A name
    /// that is no AttackController is logged and the plain base turn is used.
    /// </summary>
    public static AttackController SelectAttack(HeroController hero, List<GameObject> targets, HeroDataModel.Action action)
    {
        Type type = ControllerType(action);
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

    /// <summary>
    /// The name may be a bare class name or a script file path as listed by
    /// AvaibleActionControllers ("…/MeleeAttack.cs").
    /// </summary>
    private static Type ControllerType(HeroDataModel.Action action)
    {
        string name = Path.GetFileNameWithoutExtension(action.controllerName ?? string.Empty);
        Type type = name.Length > 0 ? Type.GetType(name) : null;
        if (type == null || !typeof(AttackController).IsAssignableFrom(type))
        {
            Debug.LogError("Action " + action.Name + " has no attack controller named '" + action.controllerName + "'");
            return typeof(AttackController);
        }
        return type;
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The combat menu side of the combat tutorial (CombatTutorial): switches parts of the combat
/// interface on and off, points arrows and a highlight frame at them, and reports the player's
/// moves through the on* callbacks, which CombatMenu and ActionContainer call.
/// </summary>
public class CombatMenuTutorial : MonoBehaviour
{
    public System.Action onSelectWeapon;
    public System.Action onSelectAttack;
    public System.Action onApplyAction;
    public System.Action onDefendAction;

    /// <summary>
    /// The HUD the HP and EP arrows point at.
    /// </summary>
    public HeroHUD hudToHighlight;

    public CombatMenu combatMenu;
    public Button weaponButton;
    public Button itemsButton;
    public Button defendButton;

    /// <summary>
    /// Indexed as CombatTutorial numbers them: 1 indicators, 2 actions, 3 "Do it", 4 enemy.
    /// </summary>
    public List<GameObject> arrows = new List<GameObject>();
    public GameObject hpHudArrow;
    public GameObject epHudArrow;
    public GameObject highlight;

    /// <summary>
    /// Starts a tutorial step with no callback left over from the previous one.
    /// </summary>
    public void InitCallbacks()
    {
        onSelectWeapon = null;
        onSelectAttack = null;
        onApplyAction = null;
        onDefendAction = null;
    }

    /// <summary>
    /// Every control of the combat menu and every enemy HUD (target taps). Switching on again
    /// leaves the categories and pad actions the active fighter cannot use shut.
    /// </summary>
    public void EnableAllCombatInterafece(bool on)
    {
        foreach (Selectable control in combatMenu.GetComponentsInChildren<Selectable>(true))
        {
            control.interactable = on;
        }
        EnableAllEnemyIcons(on);
        if (on)
        {
            foreach (ActionContainer container in combatMenu.ActionContainers)
            {
                container.InstalVPad();
            }
            EnableAllWeaponActions();
        }
    }

    public void EnableWeapon(bool on)
    {
        weaponButton.interactable = on;
    }

    public void EnableItems(bool on)
    {
        itemsButton.interactable = on;
    }

    public void EnableDoItButton(bool on)
    {
        combatMenu.TheVPad.ApplyActionButton.interactable = on;
    }

    /// <summary>
    /// Enemy HUDs take target taps only while enabled (HeroPosition).
    /// </summary>
    public void EnableAllEnemyIcons(bool on)
    {
        foreach (HeroController enemy in BattleController.Instance.GetEnemies())
        {
            enemy.hud.enabled = on;
        }
    }

    /// <summary>
    /// The actions on the pad become usable as far as the active fighter can use them.
    /// </summary>
    public void EnableAllWeaponActions()
    {
        foreach (VPadButton padButton in combatMenu.TheVPad.VPadButtons)
        {
            if (padButton.gameObject.activeInHierarchy)
            {
                padButton.ReadState();
            }
        }
    }

    public void EnableItemsAction(int index)
    {
        combatMenu.TheVPad.VPadButtons[index].GetComponent<Button>().interactable = true;
    }

    public void HighlightWeapon()
    {
        Highlight(weaponButton.transform);
    }

    public void HighlightItems()
    {
        Highlight(itemsButton.transform);
    }

    /// <summary>
    /// Also makes the Defend button usable, since the step waits for it.
    /// </summary>
    public void HighlightDeffendButton()
    {
        defendButton.interactable = true;
        Highlight(defendButton.transform);
    }

    public void HideHighlight()
    {
        highlight.SetActive(false);
    }

    public void ShowArrow(int index)
    {
        arrows[index].SetActive(true);
    }

    public void HideAllArrows()
    {
        foreach (GameObject arrow in arrows)
        {
            if (arrow != null)
            {
                arrow.SetActive(false);
            }
        }
        hpHudArrow.SetActive(false);
        epHudArrow.SetActive(false);
    }

    public void ShowHpHudArrow()
    {
        PointAt(hpHudArrow, hudToHighlight.hpBar.transform);
    }

    public void ShowEpHudArrow()
    {
        PointAt(epHudArrow, hudToHighlight.epBar.transform);
    }

    private void Highlight(Transform target)
    {
        PointAt(highlight, target);
    }

    private void PointAt(GameObject marker, Transform target)
    {
        marker.transform.position = target.position;
        marker.SetActive(true);
    }
}

/*
 * Shows a battle hero's stat sheet in a single panel. OpenThis clones the panel onto the world
 * canvas, fills in current and base stats through ShowInfo, creates a camera under the hero and
 * lists the weapon's actions. SetCategory switches the list between weapon, magic or device, and
 * skill. IniMagTech resets all three category buttons each time, and the chosen button is then
 * marked with AnimID 1. The static Instance keeps only one copy open, and CloseThis destroys that
 * copy together with its camera so the panel can be opened again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AllInfoPanel : MonoBehaviour {
    #region textLinks
    public Text charName;

    private float str;
    private float dex;
    private float per;
    private float mnd;
    private float wil;
    private float lck;

    private float acc;
    private float eva;
    private float def;
    private float dmg;
    private float tech;
    private float mag;
    private float speed;

    public Text strVal;
    public Text dexVal;
    public Text perVal;
    public Text mndVal;
    public Text wilVal;
    public Text lckVal;

    public Text accVal;
    public Text evaVal;
    public Text defVal;
    public Text dmgVal;
    public Text techVal;
    public Text magVal;
    public Text spdVal;

    public Text hpShow;
    public Text epShow;
    #endregion
    public Image charFace;
    public Text descInfo;
    public BuffItems buffList;

    public Color32 valNormal;
    public Color32 valUp;
    public Color32 valDown;
    public Sprite StatUP;
    public Sprite StatDown;

    /// <summary>
    /// The hero shown by ShowInfo. IniMagTech, SetCategory and CreateCamera all read it, so
    /// ShowInfo must run before them.
    /// </summary>
    public BattleHero savedHero;
    /// <summary>
    /// The panel copy that is currently open. OpenThis does nothing while this refers to a live
    /// object.
    /// </summary>
    public static AllInfoPanel Instance;

    public BattleController battler;

    public Camera YellowCam;
    /// <summary>
    /// This is static so any panel copy that closes can destroy the camera made by the last
    /// CreateCamera call.
    /// </summary>
    public static Camera currentYellowCam;
    public Animator anim;

    public Transform actionsRoot;
    public LittleHelperWin ActionSlotPrefab;
    /// <summary>
    /// Slot objects created by ShowActions and destroyed by ClearActionList.
    /// </summary>
    public List<LittleHelperWin> LoadedActions = new List<LittleHelperWin>();

    public Button WeaponBtn;
    public Button MagTechBtn;
    public Button SkillBtn;

    public Image MagTechIcon;
    public Text MagTechName;
    public Text WeaponName;

    /// <summary>
    /// Attribute texts show current/base. For example, STR_Cur 12 with strength 10 shows "12/10"
    /// and, through ColorCheck, gets the valUp color. Combat values show only the current number
    /// but are colored against the hero's base values.
    /// </summary>
    public void ShowInfo(BattleHero hero)
    {
        charName.text = hero.Hero.name;
        savedHero = hero;

        hpShow.text = "" + hero.HP_Cur + "/" + hero.Hero.HP_Base;
        epShow.text = "" + hero.EP_Cur + "/" + hero.Hero.EP_Base;
        strVal.text = "" + hero.STR_Cur + "/" + hero.Hero.strength;
        dexVal.text = "" + hero.DEX_Cur + "/" + hero.Hero.dexterity;
        perVal.text = "" + hero.PER_Cur + "/" + hero.Hero.perception;
        mndVal.text = "" + hero.MND_Cur + "/" + hero.Hero.mind;
        wilVal.text = "" + hero.WIL_Cur + "/" + hero.Hero.will;
        lckVal.text = "" + hero.LCK_Cur + "/" + hero.Hero.luck;

        accVal.text = hero.ACC_Cur + "";
        evaVal.text = hero.EVA_Cur + "";
        defVal.text = hero.DEF_Cur + "";
        dmgVal.text = hero.DMG_Cur + "";
        spdVal.text = hero.SPD_Cur + "";
        // One TECH_Cur value feeds one of two texts. Mages show it as magic with tech set to 0,
        // others as tech with magic set to 0. These two texts get no color check.
        if (hero.Hero.isMage)
        {
            tech = 0;
            mag = hero.TECH_Cur;
        }
        else
        {
            tech = hero.TECH_Cur;
            mag = 0;
        }
        
        techVal.text = tech + "";
        magVal.text = mag + "";

        ColorCheck(hero.STR_Cur, hero.Hero.strength, strVal);
        ColorCheck(hero.DEX_Cur, hero.Hero.dexterity, dexVal);
        ColorCheck(hero.PER_Cur, hero.Hero.perception, perVal);
        ColorCheck(hero.MND_Cur, hero.Hero.mind, mndVal);
        ColorCheck(hero.WIL_Cur, hero.Hero.will, wilVal);
        ColorCheck(hero.LCK_Cur, hero.Hero.luck, lckVal);
        
        ColorCheck(hero.ACC_Cur, hero.Hero.acc, accVal);
        ColorCheck(hero.DEF_Cur, hero.Hero.defense, defVal);
        ColorCheck(hero.EVA_Cur, hero.Hero.eva, evaVal);
        ColorCheck(hero.DMG_Cur, hero.Hero.damage, dmgVal);
        ColorCheck(hero.SPD_Cur, hero.Hero.speed, spdVal);
    }

    public void CloseThis()
    {
        // Destroying the camera with the panel keeps it from remaining under the hero after the
        // panel closes.
        if (currentYellowCam != null)
        {
            Destroy(currentYellowCam.gameObject);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Called on the panel template, which it clones under AllPanesCanvas and then drives. A
    /// destroyed Unity object compares equal to null, so after CloseThis the guard lets the panel
    /// open again.
    /// </summary>
    public void OpenThis()
    {
        if (Instance != null)
        {
            return;
        }
        
        battler = BattleController.Instance;

        Instance = Instantiate(this, WorldManager.Instance.AllPanesCanvas);
        // The order matters: ShowInfo sets savedHero, CreateCamera parents the camera to that
        // hero's transform, and IniMagTech reads the hero's equipment.
        Instance.ShowInfo(battler.currentActiveHero.hero);
        Instance.CreateCamera();
        Instance.anim.Play("Show");
        Instance.IniMagTech();
        Instance.SetCategory(0);
    }

    public void BackButton()
    {
        // This only starts the Hide animation on the open copy. It does not destroy the panel.
        Instance.anim.Play("Hide");
    }

    public void ClearActionList()
    {
        // Slots already destroyed elsewhere are skipped. The list is cleared in any case, so stale
        // entries never build up.
        foreach (LittleHelperWin item in LoadedActions)
        {
            if(item != null)
            {
                Destroy(item.gameObject);
            }
        }
        LoadedActions.Clear();
    }

    void ShowActions(List<HeroDataModel.Action> aList)
    {
        // Clearing first keeps slots from earlier categories from piling up. The rebuilt list has
        // one slot per action, in list order.
        ClearActionList();

        foreach (HeroDataModel.Action item in aList)
        {
            LittleHelperWin ins = Instantiate(ActionSlotPrefab, actionsRoot);
            ins.ShowTheAction(item);
            LoadedActions.Add(ins);
        }
    }

    /// <summary>
    /// Sets each category button from the hero's equipment: enabled with AnimID 0 when the item
    /// exists, disabled with AnimID 2 when it is missing. The weapon's name is read without a null
    /// check, so the hero must have a weapon.
    /// </summary>
    public void IniMagTech()
    {
        if (savedHero.Hero.isMage)
        {
            MagTechIcon.sprite = iconMaster.Instance.stat_MAG;
            if(savedHero.Hero.magic != null)
            {
                MagTechBtn.interactable = true;
                MagTechBtn.GetComponent<Animator>().SetInteger("AnimID", 0);
                MagTechName.text = savedHero.Hero.magic.name;
            }
            else
            {
                MagTechBtn.interactable = false;
                MagTechBtn.GetComponent<Animator>().SetInteger("AnimID", 2);
                MagTechName.text = string.Empty;
            }
            
        }
        else
        {
            MagTechIcon.sprite = iconMaster.Instance.stat_TECH;
            if(savedHero.Hero.device != null)
            {
                MagTechBtn.interactable = true;
                MagTechBtn.GetComponent<Animator>().SetInteger("AnimID", 0);
                MagTechName.text = savedHero.Hero.device.name;
            }
            else
            {
                MagTechBtn.interactable = false;
                MagTechBtn.GetComponent<Animator>().SetInteger("AnimID", 2);
                MagTechName.text = string.Empty;
            }
            
        }
        WeaponName.text = savedHero.Hero.weapon.name;
        WeaponBtn.GetComponent<Animator>().SetInteger("AnimID", 0);
        if (savedHero.Hero.skill != null)
        {
            SkillBtn.interactable = true;
            SkillBtn.GetComponent<Animator>().SetInteger("AnimID", 0);
        }
        else
        {
            SkillBtn.interactable = false;
            SkillBtn.GetComponent<Animator>().SetInteger("AnimID", 2);
        }
    }

    /// <summary>
    /// xItem is 0 for weapon, 1 for magic or device, and 2 for skill; any other value only resets
    /// the buttons. When the chosen category has no item, the previous slots stay, but IniMagTech
    /// has already disabled that button.
    /// </summary>
    public void SetCategory(int xItem)
    {
        IniMagTech();
        switch (xItem)
        {
            case 0:
                ShowActions(savedHero.Hero.weapon.actions);
                WeaponBtn.GetComponent<Animator>().SetInteger("AnimID", 1);
                break;
            case 1:
                if (savedHero.Hero.isMage)
                {
                    if (savedHero.Hero.magic != null)
                    {
                        ShowActions(savedHero.Hero.magic.actions);
                    }
                }
                else
                {
                    if (savedHero.Hero.device != null)
                    {
                        ShowActions(savedHero.Hero.device.actions);
                    }
                }
                MagTechBtn.GetComponent<Animator>().SetInteger("AnimID", 1);
                break;
            case 2:
                if (savedHero.Hero.skill != null)
                {
                    ShowActions(savedHero.Hero.skill.actions);
                }
                SkillBtn.GetComponent<Animator>().SetInteger("AnimID", 1);
                break;
        }
    }

    public void CreateCamera()
    {
        // Only one yellow camera exists at a time. The new one is a child of the hero's transform,
        // so it follows that hero.
        if (currentYellowCam != null)
        {
            Destroy(currentYellowCam.gameObject);
        }
        //create A 3d cam

        currentYellowCam = Instantiate(YellowCam, savedHero.transform);
    }

    /// <summary>
    /// Compares the current value (stat1) with the base value (stat2): equal gives valNormal,
    /// higher gives valUp and lower gives valDown.
    /// </summary>
    public void ColorCheck(float stat1, float stat2, Text theText)
    {
        if (stat1 == stat2)
        {
            theText.color = valNormal;
        }
        if (stat1 > stat2)
        {
            theText.color = valUp;
        }
        if (stat1 < stat2)
        {
            theText.color = valDown;
        }
    }

    void Awake()
    {
        if (battler == null)
        {
            // If no battler was assigned, this falls back to the battle manager's controller.
            battler = KOI.Instance.bManager.battleController;
        }
        // Every Awake takes over Instance, including the Awake of a clone made by OpenThis.
        Instance = this;
    }
}

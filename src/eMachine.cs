/*
 * Serves as a scene-wide hub for battle and inventory data. Awake registers the singleton and
 * fills the character, weapon, device, magic and action arrays from Resources folders. The lookup
 * methods scan those arrays, treating a slot asset with an empty name as free and matching other
 * assets by tag. The remaining methods drive battle UI pieces (target label and help text, turn
 * banner, turn circle, player controls), keep the screen awake while the game runs and map
 * function keys to test shortcuts in Update.
 */
using Fungus;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class eMachine : MonoBehaviour {
    public GameObject DeviceHolder;
    public GameObject WeaponHolder;
    public GameObject WeaponHolderLeft;
    public GameObject dustDefaultPrefab;
    public GameObject itemDummyDefault;
    public GameObject missEffect;
    public CameraDirector MrDirector;
    public GameObject HideHUDBattle;
    public GameObject ActionHider;
    public bool LearnedBattle = false;

    public GenSettings gen_setup;

    public bool isMobile = false;

    public AllInfoPanel infoPanel;

    public GameObject newChallenger;
    public Light charLight;
    public Camera MapCam;

    public MeshRenderer BG_3d_prerend;
    public MeshRenderer BG_3dboss_prerend;

    public ProfileData global_mechanizm;

    public BattleController battler;

    public GameObject clicker;
    public GameObject clicker_block;

    public bool show_encouners = false;

    public GameObject RenderBG_cam;

    public Text upper_thing_text;
    public Animator upper_thing_anim;
    public Animator action_remover;
    public Animator rnd_target;
    public Text rnd_targ_help;

    public GameObject turn_circle_selector;
    public GameObject ts_prefab;

    public bool lastBattleWon;

    public GameObject ClapDust;

    public ComixController ComixPanel;

    public PersonalData ClearPData;
    public Character ClearCharacter;

    public TokenSell BuyForToken;

    public CharSingleInfo SingleChar;

    //CHAR PREFABS

    public UnityEngine.Object[] charSlots_Player;
    public UnityEngine.Object[] charNPC_Player;
    public UnityEngine.Object[] weaponSlots_Player;

    public UnityEngine.Object[] standartWaeponSlots_Player;
    public UnityEngine.Object[] standartDeviceSlots_Player;
    public UnityEngine.Object[] standartMagicSlots_Player;

    public UnityEngine.Object[] charPrefabs;
    public UnityEngine.Object[] weaponPrefabs;
    public UnityEngine.Object[] weaponInvPrefabs;
    public UnityEngine.Object[] deviceInvPrefabs;
    public UnityEngine.Object[] magicInvPrefabs;
    public UnityEngine.Object[] actionPrefabs;

    public Weapon defaultWeapon;

    public bool HasBrow;

    /// <summary>
    /// Returns the first player slot whose name is empty, in the order Resources returned the
    /// slots, or null when every slot is taken.
    /// </summary>
    public Character FindFreeCharacter()
    {
        foreach (Character item in charSlots_Player)
        {
            if(item.name == string.Empty)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Counts slots with a non-empty name, the reverse of the test FindFreeCharacter uses.
    /// </summary>
    public int CountCharacters()
    {
        int total = 0;

        foreach (Character item in charSlots_Player)
        {
            if(item.name != string.Empty)
            {
                total++;
            }
        }


        return total;
    }

    /// <summary>
    /// Searches the character templates from CharPrefs, while GetCharByTag below searches the
    /// player's own slots.
    /// </summary>
    public Character FindCharByTag(string the_tag)
    {
        foreach (Character item in Instance.charPrefabs)
        {
            if (item.charTag == the_tag)
            {
                return item;
            }
        }
        return null;
    }

    public Character GetCharByTag(string the_tag)
    {
        foreach (Character item in charSlots_Player)
        {
            if (item.charTag == the_tag)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns true when no named character has this weapon equipped. Every slot is scanned and
    /// slots with empty names are ignored; the device and magic overloads follow the same rule.
    /// </summary>
    public bool CheckOwnership(Weapon checker) {
        bool notEquipped = true;

        foreach (Character item in charSlots_Player) {
            if (item.name != string.Empty) {
                if (item.weapon == checker) {
                    notEquipped = false;
                }
            }
        }

        return notEquipped;
    }

    public bool CheckOwnership(Device checker) {
        bool notEquipped = true;

        foreach (Character item in charSlots_Player) {
            if (item.name != string.Empty) {
                if (item.device == checker) {
                    notEquipped = false;
                }
            }
        }

        return notEquipped;
    }

    public bool CheckOwnership(Magic checker) {
        bool notEquipped = true;

        foreach (Character item in charSlots_Player) {
            if (item.name != string.Empty) {
                if (item.magic == checker) {
                    notEquipped = false;
                }
            }
        }

        return notEquipped;
    }

    /// <summary>
    /// The crafted-weapon version of FindFreeCharacter; the three FindFreeInv methods below apply
    /// the same empty-name test to the inventory slot arrays.
    /// </summary>
    public Weapon FindFreeWeapon()
    {
        foreach (Weapon item in weaponSlots_Player)
        {
            if (item.name == string.Empty)
            {
                return item;
            }
        }

        return null;
    }

    public Weapon FindFreeInvWeapon()
    {
        foreach (Weapon item in standartWaeponSlots_Player)
        {
            if (item.name == string.Empty)
            {
                return item;
            }
        }

        return null;
    }

    public Device FindFreeInvDevice() {
        foreach (Device item in standartDeviceSlots_Player) {
            if (item.name == string.Empty) {
                return item;
            }
        }

        return null;
    }

    public Magic FindFreeInvMagic() {
        foreach (Magic item in standartMagicSlots_Player) {
            if (item.name == string.Empty) {
                return item;
            }
        }

        return null;
    }

    public Weapon FindWeaponByTag(string the_tag)
    {
        foreach(Weapon item in Instance.weaponPrefabs)
        {
            if(item.tag == the_tag)
            {
                return item;
            }
        }

        return null;
    }

    public Weapon FindInvWeaponByTag(string the_tag)
    {
        foreach (Weapon item in Instance.weaponInvPrefabs)
        {
            if (item.tag == the_tag)
            {
                return item;
            }
        }

        return null;
    }

    public Device FindInvDeviceByTag(string the_tag) {
        foreach (Device item in Instance.deviceInvPrefabs) {
            if (item.tag == the_tag) {
                return item;
            }
        }

        return null;
    }

    public Magic FindInvMagicByTag(string the_tag) {
        foreach (Magic item in Instance.magicInvPrefabs) {
            if (item.tag == the_tag) {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares the_index against each slot's tag. Crafted slots are searched first, so a tag
    /// present in both arrays returns the crafted weapon.
    /// </summary>
    public Weapon GetWeaponByIndex(string the_index)
    {
        foreach (Weapon item in Instance.weaponSlots_Player)
        {
            if (item.tag == the_index)
            {
                return item;
            }
        }

        foreach (Weapon item in Instance.standartWaeponSlots_Player)
        {
            if (item.tag == the_index)
            {
                return item;
            }
        }


        return null;
    }

    /// <summary>
    /// Searches only the inventory magic slots by tag; GetDeviceByIndex does the same for devices.
    /// </summary>
    public Magic GetMagicByIndex(string the_index)
    {
        foreach (Magic item in Instance.standartMagicSlots_Player)
        {
            if (item.tag == the_index)
            {
                return item;
            }
        }


        return null;
    }

    public Device GetDeviceByIndex(string the_index)
    {
        foreach (Device item in Instance.standartDeviceSlots_Player)
        {
            if (item.tag == the_index)
            {
                return item;
            }
        }


        return null;
    }

    /// <summary>
    /// Returns the label for a targeting mode and also sets the rnd_target animator's AnimID and
    /// the help text. Values outside the six cases return RANDOM TARGET and leave the animator and
    /// help text unchanged; ALL and SELF share AnimID 3.
    /// </summary>
    public string rnd_target_text(TargetSelection targ)
    {

        string tar_text = "RANDOM TARGET";

        switch (targ)
        {

            case TargetSelection.ALL:
                tar_text = "ALL";
                rnd_target.SetInteger("AnimID", 3);
                rnd_targ_help.text = "All characters would be targeted.";
                break;
            case TargetSelection.ALL_FOES:
                tar_text = "ALL FOES";
                rnd_target.SetInteger("AnimID", 11);
                rnd_targ_help.text = "All foes would be targeted.";
                break;
            case TargetSelection.ALL_FRIENDS:
                tar_text = "ALL ALLIES";
                rnd_target.SetInteger("AnimID", 22);
                rnd_targ_help.text = "All allies would be targeted.";
                break;
            case TargetSelection.FOE:
                tar_text = "RANDOM FOE";
                rnd_target.SetInteger("AnimID", 1);
                rnd_targ_help.text = "You can select target by tapping on enemy character.";
                break;
            case TargetSelection.FRIEND:
                tar_text = "RANDOM ALLY";
                rnd_target.SetInteger("AnimID", 2);
                rnd_targ_help.text = "You can select target by tapping on ally character.";
                break;
            case TargetSelection.SELF:
                tar_text = "SELF";
                rnd_target.SetInteger("AnimID", 3);
                rnd_targ_help.text = "This character would be targeted.";
                break;
        }

        return tar_text;
    }

    /// <summary>
    /// The Instance-based lookups rely on this assignment having run. Each array below is replaced
    /// from its Resources folder, so values assigned to these fields in the inspector do not
    /// survive Awake.
    /// </summary>
    void Awake()
    {
        Instance = this;
        ComixController.Instance = ComixPanel;

        charSlots_Player = Resources.LoadAll("Rin/Characters", typeof(Character));
        charNPC_Player = Resources.LoadAll("Rin/Characters/NPC", typeof(NPC_Data));
        weaponSlots_Player = Resources.LoadAll("Rin/CraftedWeapons", typeof(Weapon));

        charPrefabs = UnityEngine.Resources.LoadAll("Rin/CharPrefs", typeof(Character));
        weaponPrefabs = UnityEngine.Resources.LoadAll("Rin/WeaponPrefs", typeof(Weapon));
        actionPrefabs = UnityEngine.Resources.LoadAll("Rin/Actions", typeof(HeroDataModel.Action));

        // These three folders are loaded without a type filter, and the Inv lookups cast each
        // element, so the folders must hold only Weapon, Magic and Device assets respectively.
        weaponInvPrefabs = Resources.LoadAll("Rin/InvPrefabs/Weapons");
        magicInvPrefabs = Resources.LoadAll("Rin/InvPrefabs/Magic");
        deviceInvPrefabs = Resources.LoadAll("Rin/InvPrefabs/Device");

        standartWaeponSlots_Player = Resources.LoadAll("Rin/InvWeapons", typeof(Weapon));
        standartDeviceSlots_Player = Resources.LoadAll("Rin/InvDevices", typeof(Device));
        standartMagicSlots_Player = Resources.LoadAll("Rin/InvMagic", typeof(Magic));
    }

    /// <summary>
    /// Set in Awake; the most recently awakened instance replaces any earlier one.
    /// </summary>
    public static eMachine Instance;

    /// <summary>
    /// Scans NewItemManager's full action list, not the actionPrefabs array loaded in Awake, and
    /// returns the first tag match or null.
    /// </summary>
    public HeroDataModel.Action FindActionByTag(string the_tag)
    {

        foreach (HeroDataModel.Action itemAbi in NewItemManager.Instance.FullActionList)
        {
            if(itemAbi.tag == the_tag)
            {
                return itemAbi;
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps the targeting display in step with the battler's selection. With a target chosen,
    /// AnimID 1 becomes 11, 2 becomes 22, and the label shows the target hero's name. With no
    /// target, 11 goes back to 1 and 22 to 2, and the tapping hint is restored; other AnimID values
    /// are left as they are.
    /// </summary>
    public void RndTargetPicker()
    {
        if(battler.currentSelectedTarget != null)
        {
            if(rnd_target.GetInteger("AnimID") == 1)
            {
                rnd_target.SetInteger("AnimID", 11);
            }
            if(rnd_target.GetInteger("AnimID") == 2)
            {
                rnd_target.SetInteger("AnimID", 22);
            }
            CombatMenu.Inst.rnd_targ_textE.text = battler.currentSelectedTarget.hero.Hero.name;

            rnd_targ_help.text = "Target is selected.";
        }
        else
        {
            if (rnd_target.GetInteger("AnimID") == 11)
            {
                rnd_target.SetInteger("AnimID", 1);

                rnd_targ_help.text = "You can select target by tapping on enemy character.";
            }
            if (rnd_target.GetInteger("AnimID") == 22)
            {
                rnd_target.SetInteger("AnimID", 2);

                rnd_targ_help.text = "You can select target by tapping on ally character.";
            }
        }
    }

    /// <summary>
    /// Sets AnimID to 1 when showing and 0 when hiding.
    /// </summary>
    public void ShowHidePControls(bool show_or_hide)
    {
        if (show_or_hide)
        {
            action_remover.SetInteger("AnimID", 1);
        }
        else
        {
            action_remover.SetInteger("AnimID", 0);
        }
    }

    /// <summary>
    /// Creates the selector once and reuses it afterwards. Parenting it to the active hero makes it
    /// follow that hero, so battler.currentActiveHero must be set.
    /// </summary>
    public void UseTurnSelector()
    {
        if(turn_circle_selector == null)
        {
            turn_circle_selector = Instantiate(ts_prefab);
        }
        turn_circle_selector.SetActive(true);
        turn_circle_selector.transform.position = battler.currentActiveHero.transform.position;
        turn_circle_selector.transform.SetParent(battler.currentActiveHero.transform);
    }

    /// <summary>
    /// Expects the selector to exist, either assigned in the inspector or created by an earlier
    /// UseTurnSelector call.
    /// </summary>
    public void UnuseTurnSelector()
    {

            turn_circle_selector.SetActive(false);
    }

    /// <summary>
    /// A heroName of Knight shows Knight's turn.; HideTurnText sets AnimID back to 0.
    /// </summary>
    public void ShowTurnText(string heroName)
    {
        upper_thing_text.text = heroName + "'s turn." ;
        upper_thing_anim.SetInteger("AnimID", 1);
    }

    public void HideTurnText()
    {
        upper_thing_anim.SetInteger("AnimID", 0);
    }

    /// <summary>
    /// Restores the system sleep setting that Start replaced with NeverSleep.
    /// </summary>
    void OnApplicationQuit() {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public string[] trashItemNames;


    // Update is called once per frame
    void Update()
    {
        // The else-if chain handles at most one key per frame, checked in order from F2 to F7. F2
        // saves a screenshot whose file name is built from Time.time. F3 and F4 switch the time
        // scale between 0.3 and normal. F5 adds 500 tokens and F6 adds 999999 coins. F7 calls
        // WakeUp.
        if (Input.GetKeyDown(KeyCode.F2)) {
            ScreenCapture.CaptureScreenshot("screenshot_" + Time.time + ".png");
        } else if (Input.GetKeyDown(KeyCode.F3)) {
            Time.timeScale = 0.3f;
        } else if (Input.GetKeyDown(KeyCode.F4)) {
            Time.timeScale = 1f;
        } else if (Input.GetKeyDown(KeyCode.F5)) {
            SaveLoad.Instance.AddTokens(500);
        } else if(Input.GetKeyDown(KeyCode.F6)) {
            SaveLoad.Instance.AddCoins(999999);
        } else if (Input.GetKeyDown(KeyCode.F7)) {
            SleepingMode.Instance.WakeUp();
        }
    }
}

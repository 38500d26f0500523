/*
 * Scene-wide hub that holds inspector-assigned references to managers and UI prefabs and exposes
 * itself through the static Instance. When this object wakes, Awake also copies its references
 * into the static Instance fields of QuestManager, IM_App, UltimateMenuController,
 * BattleController and SaveLoad. Those singletons are unset until then, so other code must not
 * read them before this object's Awake has run.
 */
using UnityEngine;
public class KOI : MonoBehaviour
{
    public static KOI Instance;

    public GrindZone gZone;
    public RinInvManager rInv;
    public CharSingleInfo cInfoPrefab;
    public RinTownBase rBase;
    public BattleManager bManager;
    public GD_MECHANIZM gdMechanizm;

    public SaveLoad eSaveLoad;
    public InnerTown iTown;
    public CraftAddNewSkill CraftWaeaponLoader;

    public CraftWeapons craftShop;
    public QuestManager quests;

    public IM_App inventoryManager;

    public UltimateMenuController ultimateMenu;
    public BattleController bController;

    [Header("Interface Prefabs")]
    public FireYesNoWin FireOrNotPrefab;

    public NewPrivateRoom NewRoom;
    public SleepingMode Sleeper;
    public SleepWindow SleepWin;
    public EarlyAccessWin EAW;
    public AdvScreenPlus AdsWin;

    public LocChanger theLocChanger;

    void MightyLoader()
    {
       QuestManager.Instance = quests;
        IM_App.Instance = inventoryManager;
        UltimateMenuController.Instance = ultimateMenu;
        BattleController.Instance = bController;
    }

    void Awake()
    {
        Instance = this;

        MightyLoader();
        SaveLoad.Instance = eSaveLoad;
        

    }

   /// <summary>
   /// Hides the grind zone and destroys the open character-info window if there is one; gZone must
   /// be assigned or the first line throws.
   /// </summary>
   public void CloseAllBases()
    {
        gZone.gameObject.SetActive(false);
        if (CharSingleInfo.Instance != null)
        {
            Destroy(CharSingleInfo.Instance.gameObject);
        }
    }


}

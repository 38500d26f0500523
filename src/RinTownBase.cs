/*
 * Drives the town screen. RoomEnter and the LeaveRoom methods show the private room and play its
 * animations, LoadGrind opens the grind zone, and R_EventDLG runs the current town action's
 * conversation through Fungus, hiding the side panels until EndDlg restores them. The static
 * GuiSelectionAvailabe flag is set true on entering the room and false when leaving it or loading
 * the grind. Every frame the coin and energy texts are refreshed from SaveLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class RinTownBase : MonoBehaviour
{
    //Pooling GUI
    public static bool GuiSelectionAvailabe = true;
    public GrindZone grindActivator;
    public GameObject townMenu;
    public GameObject thingsPanel;
    public GameObject actionsPanel;
    public GameObject questSection;
    public SayDialog dlg;
    public TownManager townManager;
    public Text MoneyText;
    public Text EnegryText;

    //Singleton
    public static RinTownBase Instance;

    void Awake()
    {
        Instance = this;
    }
    public PrivateRoom pRoom;
    public GameObject pRoomPanels;
    public void RoomEnter() {
        GuiSelectionAvailabe = true;
        pRoom.gameObject.SetActive(true);
        pRoomPanels.SetActive(true);
        pRoom.anim.Play("Room_enter");
    }
    public void LeaveRoom()
    {
        GuiSelectionAvailabe = false;
        ClosePrivateRoom();
    }
    public void LeaveRoomB() {
        GuiSelectionAvailabe = false;
        pRoom.anim.Play("LeaveShip2");
    }
    public void LeaveRoomC()
    {
        pRoom.anim.Play("LeaveShip3");
        
    }
    
    void ClosePrivateRoom() {
        GuiSelectionAvailabe = false;
    }


    public void LoadGrind() {
        GuiSelectionAvailabe = false;
        grindActivator.gameObject.SetActive(true);
        grindActivator.GrindLoad();
        grindActivator.UpdateZone();
    }
    void AddPanels(bool aState) {
        thingsPanel.SetActive(aState);
        actionsPanel.SetActive(aState);
        questSection.SetActive(aState);
        
    }
    public void R_EventDLG() {
        AddPanels(false);
        townManager.flowchart.ExecuteBlock(townManager.townAction.currentAction.conversation);
        // EndDlg is set as the fade-out callback once the block has started, so the menu and
        // panels come back after the dialog fades.
        townManager.sayDialog.onFadeOutComplete = EndDlg;
    }
    public void EndDlg() {
        dlg.GetComponent<Animator>().SetBool("Speaking", false);
        townMenu.SetActive(true);
        AddPanels(true);
    }
    public void UpdateMoneyPower() {
        MoneyText.text = SaveLoad.Coins.ToString();
        EnegryText.text = SaveLoad.Energy.ToString();
    }
    void Update() {
        UpdateMoneyPower();
    }
}

/*
 * Holds the state for the player's room menu. RunFlow activates a Fungus flowchart and runs a
 * named block, while SetNextFlow only stores a flowchart and block for later. EnterTheRoom and
 * ExitPrivateRoom set the core menu, the town GUI selection flag and the static inMenu flag in
 * opposite directions. ExitPrivateRoom also stops animator playback and hides the town and base
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivateRoom : MonoBehaviour
{
    public Animator anim;

    public Fungus.Flowchart theFlow;

    public Fungus.Flowchart NextFlow;

    public string NextFlowBlock;

    public CamFramer usedCamera;

    public static bool inMenu = true;

    public CorePanelMenu coreMenu;

    public void SetNextFlow(Fungus.Flowchart setFlow, string setBlock)
    {
        NextFlow = setFlow;
        NextFlowBlock = setBlock;
    }

    public void RunFlow(Fungus.Flowchart setFlow, string setBlock)
    {
        theFlow = setFlow;
        theFlow.gameObject.SetActive(true);
        theFlow.ExecuteBlock(setBlock);
    }

    public void GoToTable()
    {
    }

    public void BackFromTable()
    {
    }

    public void ExitPrivateRoom()
    {
        coreMenu.HideThis();
        RinTownBase.GuiSelectionAvailabe = false;
        inMenu = false;
        anim.StopPlayback();
        KOI.Instance.iTown.gameObject.SetActive(false);
        KOI.Instance.rBase.gameObject.SetActive(false);
    }

    public void EnterTheRoom()
    {
        Debug.LogError("Old Method found! Old player room");
        WorldManager.currentGameMode = GameMode.P_ROOM;
        coreMenu.ShowThis();
        RinTownBase.GuiSelectionAvailabe = true;
        inMenu = true;
    }
}

/*
 * Hands out a chest's coin and token reward once, either on Start when autoGive is set or when
 * GiveReward is called.
 */
using UnityEngine;

public class TreasureReward : MonoBehaviour
{
    public int coinReward;
    public int tokenReward;
    public bool taken;
    private Camera thisCamera;
    public bool autoGive;

    void Start()
    {
        if (autoGive)
        {
            GiveReward();
        }
    }

    /// <summary>
    /// taken makes later calls no-ops. The first call spawns a DlgCam child, plays "open", adds to
    /// SaveLoad's static Coins and Tokens and shows the amounts in the receiver window.
    /// </summary>
    public void GiveReward()
    {
        if (taken)
            return;

        taken = true;

        thisCamera = Instantiate(WorldManager.Instance.DlgCam, transform);

        GetComponent<Animator>().Play("open");

        SaveLoad.Coins += coinReward;
        SaveLoad.Tokens += tokenReward;
        WorldManager.Instance.recieverWindowPrefab.OpenThisWindow();
        WorldManager.Instance.currentRecieverWindow.AddResourses(coinReward, tokenReward, 0);
        WorldManager.Instance.currentRecieverWindow.UpdateRWin();
    }
}

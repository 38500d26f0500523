using UnityEngine;

/// <summary>
/// A trader placed in a scene. tag keys its saved stock (S_Trader); the lists seed that stock for a
/// new profile.
/// </summary>
public class Trader : MonoBehaviour
{
    public new string tag;

    public TraderList[] weapons;
    public TraderList[] devices;
    public TraderList[] magic;
    public TraderList[] consumables;

    public UITradeItems uiTrade;

    /// <summary>
    /// Opens the trade screen with this trader; buy true means the player buys.
    /// </summary>
    public void OpenTrade(bool buy)
    {
        uiTrade.StartTrade(this, buy);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Portrait of one party member on the trade screen.
/// </summary>
public class TradeCharIconUI : MonoBehaviour
{
    public Image icon;

    public void Init(CharClass charClass, Sprite icon)
    {
        this.icon.sprite = icon;
    }
}

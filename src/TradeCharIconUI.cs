using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Portrait of one party member on the trade screen.
/// </summary>
public class TradeCharIconUI : MonoBehaviour
{
    public Image icon;
    public CharClass charClass;

    public void Init(CharClass charClass, Sprite icon)
    {
        this.charClass = charClass;
        this.icon.sprite = icon;
    }
}

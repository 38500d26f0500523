using UnityEngine;

/// <summary>
/// Base of the Map mode's windows. While one is open the hero ignores map clicks.
/// </summary>
public class UIMapBase : MonoBehaviour
{
    public RectTransform rectTransform
    {
        get { return (RectTransform)transform; }
    }

    public virtual void Init()
    {
        gameObject.SetActive(true);
        Player.Instance.adventureData.UIWinShow();
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
        Player.Instance.adventureData.UIWinHide();
    }
}

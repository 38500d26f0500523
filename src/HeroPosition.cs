/*
 * A clickable hero spot in the 3D scene that links itself to its HeroHUD on Start. Mouse clicks
 * are forwarded to that HUD's selection unless WorldManager blocks 3D raycasts or the HUD is
 * inactive.
 */
using UnityEngine;

public class HeroPosition : MonoBehaviour
{
    public int id;
    public GameObject highlight;
    public HeroHUD bindedHud;

    private void Start()
    {
        bindedHud.bindedHeroPosition = this;
    }

    private void OnMouseUp()
    {
        if (WorldManager.Block3dRaycasts)
            return;

        if (bindedHud.isActiveAndEnabled)
            bindedHud.SelectByPlayer();
    }

    public void Highlight()
    {
    }

    public void Hide()
    {
        if (highlight)
            highlight.SetActive(false);
    }
}

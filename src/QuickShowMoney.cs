/*
 * Shows the current coin and token totals and plays the show animation, and QuickStop returns the
 * animator to its still state. Awake registers the instance and replaces anim with the Animator on
 * this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickShowMoney : MonoBehaviour
{
    public static QuickShowMoney Instance;

    public Text showCoins;

    public Text showTokens;

    public Animator anim;

    private void Awake()
    {
        Instance = this;
        anim = base.GetComponent<Animator>();
    }

    public void QuickShow()
    {
        showCoins.text = SaveLoad.Instance.GetCoins().ToString();
        showTokens.text = SaveLoad.Instance.GetTokens().ToString();
        anim.Play("show");
    }

    public void QuickStop()
    {
        anim.Play("still");
    }
}

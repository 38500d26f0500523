/*
 * Looks up UI sprites for stats and elements through Instance once Awake has run, and any unmapped
 * value falls back to null_ICON.
 */
using UnityEngine;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class iconMaster : MonoBehaviour
{
    public Sprite stat_STR;
    public Sprite stat_DEX;
    public Sprite stat_PER;
    public Sprite stat_MND;
    public Sprite stat_MAG;
    public Sprite stat_TECH;
    public Sprite element_FIR;
    public Sprite element_ICE;
    public Sprite element_AIR;
    public Sprite element_ETH;


    public Sprite null_ICON;


    public static iconMaster Instance;

    /// <summary>
    /// Mages get the MAG sprite and everyone else gets TECH; this method is the only place that
    /// returns these two sprites.
    /// </summary>
    public Sprite GetMagOrTech(Character checker)
    {
        if (checker.isMage)
        { return stat_MAG; }
        else
        { return stat_TECH; }
    }

    /// <summary>
    /// Only STR, DEX, PER and MND have cases, and any other stat returns null_ICON.
    /// </summary>
    public Sprite GetIconByStat(theStat checker)
    {
        Sprite theRes = null_ICON;
        
        switch (checker)
        {
            case theStat.STR:
                theRes = stat_STR;
                break;
            case theStat.DEX:
                theRes = stat_DEX;
                break;
            case theStat.PER:
                theRes = stat_PER;
                break;
            case theStat.MND:
                theRes = stat_MND;
                break;
        }

        return theRes;
    }
    /// <summary>
    /// ELECTRO is drawn with the element_AIR sprite, and any unlisted element returns null_ICON.
    /// </summary>
    public Sprite GetIconByElement(theElement checker)
    {
        Sprite theRes = null_ICON;

        switch (checker)
        {
            case theElement.FIRE:
                theRes = element_FIR;
                break;
            case theElement.ICE:
                theRes = element_ICE;
                break;
            case theElement.ELECTRO:
                theRes = element_AIR;
                break;
            case theElement.ETHER:
                theRes = element_ETH;
                break;
        }

        return theRes;
    }

    /// <summary>
    /// Each Awake overwrites Instance, so when there are several copies the last one awakened wins.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
   
    
}

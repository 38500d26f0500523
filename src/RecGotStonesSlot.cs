/*
 * Holds one stone reward's count and id and shows its icon and count; RecieverWindow.AddStoneSlot
 * fills it.
 */
using UnityEngine.UI;
using UnityEngine;

public class recGotStonesSlot : MonoBehaviour
{
    public int q_num;
    public int stone_id;
    public Image icon;
    public Text qnum_text;

    /// <summary>
    /// STONEID is the same index that chose newImg from the window's icon list.
    /// </summary>
    public void SetStoneSlot(int QNUM, int STONEID, Sprite newImg)
    {
        q_num = QNUM;
        stone_id = STONEID;

        icon.sprite = newImg;
        qnum_text.text = q_num.ToString();
    }
}

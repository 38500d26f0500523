using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One buff icon in a BuffItems row; DescActivator on the same object shows the buff's description.
/// </summary>
public class BuffItem : MonoBehaviour
{
    public BuffController buff_reff;
    public Image icon;
    public Text buffName;

    public void SetBuff(BuffController buff)
    {
        buff_reff = buff;
        icon.sprite = buff.GetBuff().icon;
        buffName.text = buff.GetBuff().name;
    }
}

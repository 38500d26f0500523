using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the magic picker (MagicEquip), the magic twin of DeviceSlotEquip.
/// </summary>
public class MagicSlotEquip : MonoBehaviour
{
    public Magic magicIn;

    public Image w_icon;
    public List<Image> starz;
    public Text w_name;

    public Sprite starNO;
    public Sprite starYES;

    /// <summary>
    /// Clicking a slot previews the magic and equips it at once. The info panel shows only for a
    /// non-null magic.
    /// </summary>
    public void ShowInfo()
    {
        MagicEquip.Instance.SetCurrentMagic(magicIn);

        if (magicIn != null)
        {
            ItemDescSingleCrator.textToShow.text = LocModule.MakeItemDescription(magicIn);
            MagicEquip.Instance.infoPanel.SetActive(true);
        }
        else
        {
            MagicEquip.Instance.infoPanel.SetActive(false);
        }

        MagicEquip.Instance.EquipThisMagic();
    }

    /// <summary>
    /// Star i is lit when i + 1 &lt;= starz.
    /// </summary>
    public void MakeAMagic(Magic MagicIn)
    {
        magicIn = MagicIn;
        w_icon.sprite = MagicIn.icon;
        w_name.text = MagicIn.name;

        foreach (Image stx in starz)
        {
            if (starz.IndexOf(stx) + 1 > MagicIn.starz)
            {
                stx.sprite = starNO;
            }
            else
            {
                stx.sprite = starYES;
            }
        }
    }
}

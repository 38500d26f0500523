using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row of buff icons on a fighter's HUD (and on the info panel).
/// </summary>
public class BuffItems : MonoBehaviour
{
    public BuffItem buffItemPrefab;
    private List<BuffItem> shown = new List<BuffItem>();

    /// <summary>
    /// Rebuilds the row: one icon per running buff. Buffs that have just ended (destroyed, so equal
    /// to null) are skipped.
    /// </summary>
    public void SetBuffsIcon(List<BuffController> buffs)
    {
        foreach (BuffItem item in shown)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        shown.Clear();
        foreach (BuffController buff in buffs)
        {
            if (buff == null)
            {
                continue;
            }
            BuffItem item = Instantiate(buffItemPrefab, transform);
            item.SetBuff(buff);
            shown.Add(item);
        }
    }
}

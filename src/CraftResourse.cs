using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One resource row on the crafting screen: its name and "owned/needed".
/// </summary>
public class CraftResourse : MonoBehaviour
{
    public Text resName;
    public Text resNum;

    public void UpdateSlot(int resId)
    {
        resName.text = eMachine.Instance.trashItemNames[resId];
        resNum.text = SaveLoad.Instance.allResourcesSaved[resId] + "/" + CraftWeapons.Instance.AllResCount[resId];
    }
}

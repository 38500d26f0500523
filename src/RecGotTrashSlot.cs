/*
 * Shows one crafting material's name and gained count, both found by the same index.
 */
using UnityEngine.UI;
using UnityEngine;

public class RecGotTrashSlot : MonoBehaviour
{
    public Text trashName;
    public Text trashNum;
    public int trashID;
   
    /// <summary>
    /// Reads the count from WorldManager's current receiver window, so that window must be assigned
    /// and idTrash must be valid in both lists.
    /// </summary>
    public 


    void SetTrackSlot(int idTrash)
    {
        trashID = idTrash;
        trashName.text = eMachine.Instance.trashItemNames[idTrash];
        trashNum.text = WorldManager.Instance.currentRecieverWindow.newCraftStuff[idTrash].ToString();
    }
}

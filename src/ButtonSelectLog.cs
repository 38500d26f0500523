/*
 * Passes its configured index to the log controller's SelectLog whenever Action is invoked.
 */
using UnityEngine;

public class ButtonSelectLog : MonoBehaviour
{
    public int index;

    public void Action()
    {
        UILogController.Instance.SelectLog(index);
    }
}

/*
 * Enables the FxPro component only when the saved quality level is 2 or above, checked once in
 * Awake; objects without FxPro are left alone.
 */
using UnityEngine;

public class QuickQuality : MonoBehaviour
{
    private void Awake()
    {
        if (!(base.GetComponent<FxPro>() == null))
        {
            if (SaveLoad.QualityX < 2)
            {
                base.GetComponent<FxPro>().enabled = false;
            }
            else
            {
                base.GetComponent<FxPro>().enabled = true;
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The description text of the equip screens: the Text on this object is published as the static
/// textToShow, where the weapon and device rows write the picked item's description.
/// </summary>
public class ItemDescSingleCrator : MonoBehaviour
{
    public static Text textToShow;

    void Awake()
    {
        textToShow = GetComponent<Text>();
    }
}

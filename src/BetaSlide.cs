using UnityEngine;
/// <summary>
/// Перелистывание слайдов бета.
/// </summary>
public class BetaSlide : MonoBehaviour
{
    public GameObject nextToShow;
    /// <summary>
    /// Hides this slide and shows nextToShow, which must be assigned.
    /// </summary>
    public void NextSlide()
    {
        this.gameObject.SetActive(false);
        nextToShow.SetActive(true);
    }
}

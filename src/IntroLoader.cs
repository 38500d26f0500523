using System.Collections;
using UnityEngine;

/// <summary>
/// The new-game intro. BeginMenu.ApplyProfile calls loaded() once the name and element are
/// chosen (and hides the menu); the intro shows for introSeconds and then starts the new game
/// through BeginMenu.NewGameMain. It must sit outside the menu, which is hidden meanwhile.
/// </summary>
public class IntroLoader : MonoBehaviour
{
    public BeginMenu menu;
    public float introSeconds = 3f;

    public void loaded()
    {
        gameObject.SetActive(true);
        StartCoroutine(PlayIntro());
    }

    IEnumerator PlayIntro()
    {
        yield return new WaitForSeconds(introSeconds);
        gameObject.SetActive(false);
        menu.NewGameMain();
    }
}

/*
 * Switches the localization manager's current language to the name stored in _Language, and
 * ignores any name the manager does not report having.
 */
using UnityEngine;

using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/SetLanguage Button")]
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        private void OnClick()
        {
            ApplyLanguage();
        }      
        public void ApplyLanguage()
        {
            // An unknown or misspelled name changes nothing and logs nothing.
            if (LocalizationManager.HasLanguage(_Language))
            {
                LocalizationManager.CurrentLanguage = _Language;
                Debug.Log("Language is " + _Language);
            }
        }
    }
}

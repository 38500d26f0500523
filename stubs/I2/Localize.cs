// Stands in for I2 Localization's Localize component: a label that shows its term in the current language.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>
    /// Puts the translation of Term into the Text on this object when enabled and whenever
    /// LocalizationManager.CurrentLanguage changes. A term without a translation leaves the text.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        public string Term = "";

        void OnEnable()
        {
            OnLocalize();
        }

        public void OnLocalize()
        {
            string text = LocalizationManager.GetTranslation(Term);
            Text label = GetComponent<Text>();
            if (text != null && label != null)
            {
                label.text = text;
            }
        }
    }
}

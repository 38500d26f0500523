using UnityEngine;

namespace ELTENIA
{
    /// <summary>
    /// Last step of the first-run setup (FirstGameSetup: GDPR notice, then quality). NewGameAtLast
    /// records that the notice was shown, closes the setup and opens character creation.
    /// </summary>
    public class GDPR : MonoBehaviour
    {
        public BeginMenu menu;

        public void NewGameAtLast()
        {
            SaveLoad.ShowGDPR = false;
            FirstGameSetup.Instance.gameObject.SetActive(false);
            menu.NewGameAnyway();
        }
    }
}

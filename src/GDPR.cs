using UnityEngine;

namespace ELTENIA
{
    /// <summary>
    /// Last step of the first-run setup (FirstGameSetup: GDPR notice, then quality). NewGameAtLast
    /// records that the notice was shown, closes the setup and opens character creation. Once the
    /// loaded game says the notice was shown (SaveLoad.ShowGDPR false), the setup stays closed.
    /// </summary>
    public class GDPR : MonoBehaviour
    {
        public BeginMenu menu;

        void Start()
        {
            if (!SaveLoad.ShowGDPR)
            {
                FirstGameSetup.Instance.gameObject.SetActive(false);
            }
        }

        public void NewGameAtLast()
        {
            SaveLoad.ShowGDPR = false;
            FirstGameSetup.Instance.gameObject.SetActive(false);
            menu.NewGameAnyway();
        }
    }
}

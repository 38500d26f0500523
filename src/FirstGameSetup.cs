/*
 * Switches between first-launch panels: off iPhone, LaunchQualityPanel shows the quality panel and
 * hides the GDPR panel, while on iPhone it and RunNewGame both call GDPR_use.NewGameAtLast
 * directly.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class FirstGameSetup : MonoBehaviour
{
    public ELTENIA.GDPR GDPR_use;
    public GameObject gdpr_panel;
    public GameObject quality_panel;
    public static FirstGameSetup Instance;
    public void LaunchQualityPanel()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            quality_panel.SetActive(true);
            gdpr_panel.SetActive(false);
        }
        else
        {
            GDPR_use.NewGameAtLast();
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void RunNewGame()
    {
        GDPR_use.NewGameAtLast();
    }
}

using UnityEngine;

/// <summary>
/// The trade screen's two pop-ups: a notice with OK and the Yes/No confirmation of a deal.
/// </summary>
public class TradeFormController : MonoBehaviour
{
    public GameObject formOk;
    public GameObject formYN;

    public void OpenFormOk()
    {
        formYN.SetActive(false);
        formOk.SetActive(true);
    }

    public void OpenFormYN()
    {
        formOk.SetActive(false);
        formYN.SetActive(true);
    }

    public void CloseForm()
    {
        formOk.SetActive(false);
        formYN.SetActive(false);
    }
}

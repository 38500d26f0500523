/*
 * Top bar showing money and corruption; UpdateInfo rereads both from the current save, so it must
 * run again after they change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
    public Text textMoney;
    public Text textCorruption;
    public static UIGame Instance;

    public void Init()
    {
        Instance = this;
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        textMoney.text = ProfileData.Instance.currentSave.money.ToString();
        // Corruption is rounded to a whole percent, e.g. 42.6 shows as 43%.
        int cor = Mathf.RoundToInt(ProfileData.Instance.currentSave.corruption);
        textCorruption.text = cor.ToString() + "%";
    }
}

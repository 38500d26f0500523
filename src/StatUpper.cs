/*
 * Drives one stat-upgrade button. It reads a counter from SaveLoad under the key in globalItemVar
 * and enables itself only while that counter is above zero. On press it asks StatUpperMain to
 * raise its parameter by one and passes the negated amount back to SaveLoad under the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatUpper : MonoBehaviour
{
    public Button s_activator;

    public StatUpperMain mainSU;

    public CharacterParams param;

    public string globalItemVar;

    private int uNum = 1;
    public int sp_price = 5;
    //BTNs

    public Text numT;

    public Button buyForSP;
    public Text buysp_text;

    public void LoadFromGlobal()
    {
        
    }

    public void btn_up()
    {
        int theNumber = SaveLoad.Instance.GetStatByString(this.globalItemVar);

        if (theNumber > 0)
        {
            mainSU.UpgradeCharacter(param, uNum);
            SaveLoad.Instance.SetStatByString(globalItemVar, -uNum);

            this.UpdateData();
        }
    }

    private void FillSP()
    {
        // Looks up the "UseCard" child button and its "Text" child only when they are not assigned
        // in the Inspector.
        if (buyForSP == null) { buyForSP = gameObject.transform.Find("UseCard").GetComponent<Button>(); }
        if (buysp_text == null) { buysp_text = buyForSP.gameObject.transform.Find("Text").GetComponent<Text>(); }
        buysp_text.text = sp_price.ToString();
    }

    public void UpdateData()
    {
        FillSP();
        // Disabled first and re-enabled only if the counter is positive, so a counter of 0 leaves
        // it off.
        s_activator.interactable = false;

        int theNumber = SaveLoad.Instance.GetStatByString(this.globalItemVar);
        numT.text = string.Empty + theNumber;

        if (theNumber > 0)
            {
                s_activator.interactable = true;
            }
    }

    //BUY WORK!
    public void BuyForSP()
    {
        eMachine.Instance.BuyForToken.LoadTokenForm(sp_price, "S-STONE", 1, globalItemVar, 1);
    }

}

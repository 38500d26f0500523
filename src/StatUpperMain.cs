/*
 * Stat upgrade panel for the character shown in CharSingleInfo. OpenUM takes that character before
 * AllUpdate, since every label and button reads it. AllUpdate refreshes the token count, each
 * StatUpper button and the upgrades-left text. UpgradeCharacter, called by the buttons, raises one
 * stat, counts the upgrade, saves, refreshes the info view and closes the panel once the character
 * can no longer upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatUpperMain : MonoBehaviour
{
    public Character xChar;

    public StatUpper[] allBtns;

    public Button opencloseUM;

    public Text up_per_rank;

    public Text currentTokens;

    private void CheckClose()
    {
        // When no upgrades are left, the panel closes and its open button is disabled.
        if (!xChar.CanUpgrade())
        {
            CloseUM();
            if (opencloseUM != null)
            {
                opencloseUM.interactable = false;
            }
        }
    }

    public void CloseUM()
    {
        this.gameObject.SetActive(false);
    }

    public void AllUpdate()
    {
        if (currentTokens != null)
        {
            currentTokens.text = SaveLoad.Instance.GetTokens().ToString();
        }

        foreach (StatUpper cupd in allBtns)
        {
            cupd.UpdateData();
        }

        up_per_rank.text = "UPGRADES AVAILABLE: " + xChar.UpgrAvailCheck();
    }

    public void OpenUM()
    {
        this.gameObject.SetActive(true);
        xChar = CharSingleInfo.currentChar;
        AllUpdate();
    }

    public void OpenCloseBTN()
    {
        this.gameObject.GetComponent<Animator>().Play("open");
        OpenUM();
    }

    public void UpgradeCharacter(CharacterParams paramX, int val)
    {
        // Most stats rise by val, but Hp rises by 10 per point and Ep by 5, so val 2 on Hp adds 20
        // to HP_Base.
        if (paramX == CharacterParams.Strength) { xChar.pData.strength += val; }
        if (paramX == CharacterParams.Dexterity) { xChar.pData.dexterity += val; }
        if (paramX == CharacterParams.Perception) { xChar.pData.perception += val; }
        if (paramX == CharacterParams.Mind) { xChar.pData.mind += val; }
        if (paramX == CharacterParams.Will) { xChar.pData.will += val; }
        if (paramX == CharacterParams.Tech) { xChar.pData.tech += val; }
        if (paramX == CharacterParams.Charizma) { xChar.pData.charizma += val; }
        if (paramX == CharacterParams.Luck) { xChar.pData.luck += val; }
        if (paramX == CharacterParams.Hp) { xChar.pData.HP_Base += 10 * val; }
        if (paramX == CharacterParams.Ep) { xChar.pData.EP_Base += 5 * val; }
        if (paramX == CharacterParams.Speed) { xChar.pData.speed += val; }

        // Counted once per call, whatever val is.
        xChar.pData.crLearned++;

        SaveLoad.Instance.Save();
        CharSingleInfo.Instance.forInfo.SoftUpdate();
        CheckClose();
    }


}

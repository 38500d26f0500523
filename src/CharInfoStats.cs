using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stats block of the character sheet (CharSingleInfo.forInfo). SoftUpdate redraws it for
/// CharSingleInfo.currentChar, e.g. after an S-stone upgrade, without rebuilding the sheet.
/// Values include the installed stones (Character.modSTR ...) and the rank bonus where the
/// Character adds it.
/// </summary>
public class CharInfoStats : MonoBehaviour
{
    public Text strength;
    public Text dexterity;
    public Text perception;
    public Text mind;
    public Text will;
    public Text charizma;
    public Text luck;
    public Text tech;
    public Text speed;
    public Text hp;
    public Text ep;
    public Text upgrades;

    public void SoftUpdate()
    {
        Character c = CharSingleInfo.currentChar;
        strength.text = c.modSTR().ToString();
        dexterity.text = c.modDEX().ToString();
        perception.text = c.modPER().ToString();
        mind.text = c.modMND().ToString();
        will.text = c.modWIL().ToString();
        charizma.text = c.modCHA().ToString();
        luck.text = c.modLCK().ToString();
        tech.text = (c.Tech + c.pData.tech).ToString();
        speed.text = c.modSPD().ToString();
        hp.text = c.HPBase.ToString();
        ep.text = c.EPBase.ToString();
        upgrades.text = c.UpgrAvailCheck();
    }
}

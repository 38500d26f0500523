/*
 * Colours a stat value text and shows an up or down icon by comparing two stats, taking colours
 * and sprites from the given AllInfoPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatInfoVal : MonoBehaviour
{
    public Image changeIco;
    public Text thisText;

    private void Awake()
    {
        
    }

    public void ColorCheck(float stat1, float stat2, AllInfoPanel mainPanel)
    {
        // Equal values get the normal colour and no icon, a larger stat1 gets valUp with StatUP,
        // and a smaller one gets valDown with StatDown. If either value is NaN, no branch matches.
        if (stat1 == stat2)
        {
            thisText.color = mainPanel.valNormal;
            changeIco.gameObject.SetActive(false);
        }

        if (stat1 > stat2)
        {
            thisText.color = mainPanel.valUp;
            changeIco.gameObject.SetActive(true);
            changeIco.sprite = mainPanel.StatUP;
        }

        if (stat1 < stat2)
        {
            thisText.color = mainPanel.valDown;
            changeIco.gameObject.SetActive(true);
            changeIco.sprite = mainPanel.StatDown;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

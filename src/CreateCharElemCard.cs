/*
 * Fills a character-element card's texts at Start, tints the strategy and teach labels with
 * mainColor, and stores that colour as hex in mainColorH.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateCharElemCard : MonoBehaviour {

    public theElement card_element;
    public string description;
    public string strategyName;
    public string teachName;
    public Color mainColor;
    public string mainColorH;
    public Image card_image;
    public Text description_Text;
    public Text strategy_Text;
    public Text teach_Text;

    void Start () {
        description_Text.text = description;
        strategy_Text.text = strategyName;
        strategy_Text.color = mainColor;
        teach_Text.text = teachName;
        teach_Text.color = mainColor;

        // ToHtmlStringRGB returns six hex digits with no leading '#' and no alpha.
        mainColorH = ColorUtility.ToHtmlStringRGB(mainColor);
    }
}

/*
 * Info popup whose text fields are all optional: each field is written only when assigned in the
 * inspector, so a layout may leave any of them out. ShowTheDesc activates the window and fills the
 * fields, and ShowTheAction builds its arguments from an action's own description methods. The
 * static Instance is set whenever the window is enabled, so it points to the most recently enabled
 * copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LittleHelperWin : MonoBehaviour {


    public Text title;
    public Text desc_category;
    public Text subtitle;
    public Text desc_detail;
    public Text Req_text;
    public Text Add_text;



    public Text ReqHint;

    public static LittleHelperWin Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    public void ClearData()
    {
        if (title != null) title.text = string.Empty;
        if (desc_category != null) desc_category.text = string.Empty;
        if (subtitle != null) subtitle.text = string.Empty;
        if (desc_detail != null) desc_detail.text = string.Empty;
        if (Req_text != null) Req_text.text = string.Empty;
        if (Add_text != null) Add_text.text = string.Empty;
        if (ReqHint != null) ReqHint.text = string.Empty;
    }

    public void CloseThis()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// The argument order differs from the field order: b_text goes to desc_category and b_subtext
    /// goes to desc_detail.
    /// </summary>
    public void ShowTheDesc(string b_title, string b_text,string b_subtitle,string b_subtext,string addtext,string reqtext)
    {
        gameObject.SetActive(true);


        if (title != null)
        {
            title.text = b_title;
        }

        if (subtitle != null)
        {
            subtitle.text = b_subtitle;
        }

        if (desc_category != null)
        {
            desc_category.text = b_text;
        }

        if (desc_detail != null)
        {
            desc_detail.text = b_subtext;
        }

        if (Req_text != null)
        {
            Req_text.text = reqtext;
        }

        if (ReqHint != null)
        {
            ReqHint.text = "REQUIREMENTS";

            // The requirements header is shown only when reqtext is not string.Empty; a null
            // reqtext is not equal to string.Empty, so it still shows the header.
            if (reqtext != string.Empty)
            {
                ReqHint.gameObject.SetActive(true);
            }
            else
            {
                ReqHint.gameObject.SetActive(false);
            }
        }

        if (Add_text != null)
        {
            Add_text.text = addtext;
        }

    }

    public void ShowTheAction(HeroDataModel.Action actionIn)
    {
        // Uses a fixed category title and explanation, then the action's name, its general
        // description, the GetEpApDes text as the added line and GenGetStatReqs as the
        // requirements.
        ShowTheDesc("Action skill", "Action skills are used in battle. Their damage depends uppon STAT-based attributes of user and target.", actionIn.Name, actionIn.GetGenDescription(), actionIn.GetEpApDes(), actionIn.GenGetStatReqs());

    }

}

// Stands in for TextMesh Pro (TMPro): its text components behave as UI Text.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}

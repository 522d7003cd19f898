// Stand-in for TextMeshPro (TMPro): the UI text component. Nothing is drawn; the text and colour are
// kept so that the host can show them. A plain replacement written for this project; it is not TextMeshPro.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}

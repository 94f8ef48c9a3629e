// Stand-in for UnityEngine.UI.Text: the string it would draw.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

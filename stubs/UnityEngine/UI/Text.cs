// Stand-in for UnityEngine.UI.Text: a uGUI label that keeps its text and colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

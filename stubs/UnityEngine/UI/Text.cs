// Stand-in for UnityEngine.UI.Text (Unity UI): holds a string, draws nothing.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}

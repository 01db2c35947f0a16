// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds a sprite and a colour, draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}

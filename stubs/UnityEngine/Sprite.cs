// Stand-in for UnityEngine.Sprite (Unity engine): a sprite made from a texture, which it keeps.
namespace UnityEngine
{
    public class Sprite : Object
    {
        Texture2D m_Texture;

        Sprite(Texture2D texture)
        {
            m_Texture = texture;
        }

        public Texture2D texture { get { return m_Texture; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite(texture);
        }
    }
}

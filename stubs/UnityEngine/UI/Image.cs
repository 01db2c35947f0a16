// Stand-in for UnityEngine.UI.Image (Unity UI): holds a sprite; native size is the sprite's texture size.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public void SetNativeSize()
        {
            if (sprite != null && sprite.texture != null)
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }
}

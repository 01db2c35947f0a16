// Stand-in for UnityEngine.Texture2D (Unity engine): a texture of a given size whose pixels are read and written here; Apply has no GPU to upload to.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height)
        {
        }

        public Color GetPixel(int x, int y)
        {
            return ReadPixel(x, y);
        }

        public void SetPixel(int x, int y, Color color)
        {
            WritePixel(x, y, color);
        }

        public void SetPixels(Color[] colors)
        {
            WritePixels(colors);
        }

        public void Apply()
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                    WritePixel(destX + x, destY + y, RenderTexture.active.ReadPixel((int)source.x + x, (int)source.y + y));
            }
        }
    }
}

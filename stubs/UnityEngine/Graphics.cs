// Stand-in for UnityEngine.Graphics (Unity engine): Blit copies a texture's pixels into a render texture, scaled to its size; no GPU or shader behind it.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            for (int y = 0; y < dest.height; y++)
            {
                for (int x = 0; x < dest.width; x++)
                    dest.WritePixel(x, y, source.ReadPixel(x * source.width / dest.width, y * source.height / dest.height));
            }
        }
    }
}

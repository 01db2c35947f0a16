// Stand-in for UnityEngine.RenderTexture (Unity engine): a render target texture of a given size, filled by Graphics.Blit and read back through the active one; depth buffers do not exist here.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is ignored in this stub, unlike Unity.
        /// </summary>
        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }

        public static RenderTexture active { get; set; }
    }
}

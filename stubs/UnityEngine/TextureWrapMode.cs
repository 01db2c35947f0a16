// Stand-in for UnityEngine.TextureWrapMode (Unity engine): texture addressing mode.
namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }
}

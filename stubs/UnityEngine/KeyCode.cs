// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game asks about.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}

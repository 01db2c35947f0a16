// Stand-in for UnityEngine.RuntimePlatform (Unity engine): the platforms the game and Application.platform name, with Unity's values.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }
}

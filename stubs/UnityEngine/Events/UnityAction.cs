// Stand-in for UnityEngine.Events.UnityAction (Unity engine): parameterless callback.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

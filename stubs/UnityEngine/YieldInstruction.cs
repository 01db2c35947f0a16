// Stand-in for UnityEngine.YieldInstruction (Unity engine): something a coroutine can wait on; it waits while keepWaiting is true.
namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool keepWaiting
        {
            get { return false; }
        }
    }
}

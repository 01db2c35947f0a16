// Stand-in for UnityEngine.Debug (Unity engine): log lines go to standard output and to EngineHost.LogWritten.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            EngineHost.WriteLine(message == null ? "Null" : message.ToString());
        }
    }
}

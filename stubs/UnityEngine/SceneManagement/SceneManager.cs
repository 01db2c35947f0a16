// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are built by the host; a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(EngineHost.s_activeScene);
        }
    }
}

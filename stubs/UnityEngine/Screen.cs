// Stand-in for UnityEngine.Screen (Unity engine): a fixed 1024 x 768 screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1024; }
        }

        public static int height
        {
            get { return 768; }
        }
    }
}

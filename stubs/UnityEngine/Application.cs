// Stand-in for UnityEngine.Application (Unity engine): the real player platform, printed and recorded URLs and quit, StreamingAssets of this checkout.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        static string s_StreamingAssetsPath;

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static string streamingAssetsPath
        {
            get
            {
                if (s_StreamingAssetsPath == null)
                    s_StreamingAssetsPath = Path.Combine(FindCheckout(), "src", "Assets", "StreamingAssets");
                return s_StreamingAssetsPath;
            }
        }

        static string FindCheckout()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets")))
                        return dir.FullName;
                }
            }
            return Directory.GetCurrentDirectory();
        }

        public static void OpenURL(string url)
        {
            EngineHost.WriteLine("OpenURL: " + url);
            EngineHost.OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            // Only a line is written here and frames keep running, while Unity's Quit shuts the
            // player down.
            EngineHost.WriteLine("Application.Quit");
        }
    }
}

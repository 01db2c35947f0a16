// Stand-in for UnityEngine.Input (Unity engine): mouse and keys as the host sets them; the release edge lasts until the end of the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only button 0 is tracked, so other buttons read false here, unlike Unity; a release recorded
    /// by Set stays true until EndFrame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        static Vector3 s_mousePosition;
        static bool s_button;
        static bool s_buttonUp;

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_button;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_buttonUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        internal static void Set(Vector3 position, bool button)
        {
            s_mousePosition = position;
            if (!button && s_button)
                s_buttonUp = true;
            s_button = button;
        }

        internal static void Press(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            s_buttonUp = false;
            s_keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            s_button = false;
            s_mousePosition = Vector3.zero;
        }
    }
}

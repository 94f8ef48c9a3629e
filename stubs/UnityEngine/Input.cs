// Stand-in for UnityEngine.Input: the host sets the mouse, keys and touches for one frame. A touch
// also moves mousePosition, as Unity's touch-to-mouse does.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        static readonly HashSet<int> buttonsUp = new HashSet<int>();

        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return buttonsUp.Contains(button);
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void Mouse(Vector3 position, bool down)
        {
            mousePosition = position;
            (down ? buttonsDown : buttonsUp).Add(0);
        }

        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            var list = new List<Touch>(touches);
            list.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
            touches = list.ToArray();
            // Only the position follows the touch; no mouse button goes down or up, unlike Unity's
            // touch-to-mouse, which also reports button 0.
            mousePosition = position;
        }

        internal static void Clear()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            touches = new Touch[0];
        }
    }
}

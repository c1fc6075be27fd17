// Stand-in for Unity's Input: touches, keys and mouse, all set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        private static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        private static bool mouseHeld;
        private static bool mouseDown;

        // Stored only: the host sets the mouse itself.
        public static bool simulateMouseWithTouches { get; set; } = true;

        public static Touch[] touches => (Touch[])touchList.Clone();

        public static int touchCount => touchList.Length;

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keysThisFrame.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysThisFrame.Contains(key);
        }

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        internal static void PressKey(KeyCode key)
        {
            keysThisFrame.Add(key);
        }

        internal static void SetMouse(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            if (buttonDown && !mouseHeld)
            {
                mouseDown = true;
            }
            mouseHeld = buttonDown;
        }

        // After a frame: what happened "this frame" is over.
        internal static void EndFrame()
        {
            keysThisFrame.Clear();
            mouseDown = false;
        }

        internal static void Reset()
        {
            EndFrame();
            touchList = new Touch[0];
            mouseHeld = false;
            mousePosition = Vector3.zero;
            simulateMouseWithTouches = true;
        }
    }
}

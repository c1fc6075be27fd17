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
        Escape = 27,
        Space = 32,
        L = 108,
        KeypadEnter = 271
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
            // True only in the frame after PressKey, the same as GetKeyDown, while Unity's GetKey
            // stays true on every frame the key is held.
            return keysThisFrame.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysThisFrame.Contains(key);
        }

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            // Only the left button exists here, so buttons 1 and 2 are always false, while Unity
            // reports the right and middle buttons for them.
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

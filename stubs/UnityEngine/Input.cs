// Stand-in for the Unity engine: Input, the touches, mouse and keys the host gives for a frame
// (plain, runs without Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // A touch begins in the frame after the host's Touch and ends in the next; the mouse follows the first touch.
    public static class Input
    {
        internal static readonly List<Vector2> newTouches = new List<Vector2>();
        internal static readonly List<KeyCode> newKeys = new List<KeyCode>();
        private static readonly List<KeyCode> keys = new List<KeyCode>();
        private static Touch[] current = new Touch[0];
        private static bool pressed;

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// GetMouseButtonDown and GetMouseButton give the same answer here: true only for button 0
        /// and only in a frame where the host added a touch, whereas in Unity GetMouseButton stays
        /// true for as long as the button is held.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void NextFrame()
        {
            List<Touch> list = new List<Touch>(current);
            list.RemoveAll(touch => touch.phase != TouchPhase.Began);
            list = list.ConvertAll(touch => new Touch { position = touch.position, phase = TouchPhase.Ended });
            foreach (Vector2 position in newTouches)
            {
                list.Add(new Touch { position = position, phase = TouchPhase.Began });
            }
            pressed = newTouches.Count > 0;
            mousePosition = pressed ? (Vector3)newTouches[0] : mousePosition;
            current = list.ToArray();
            keys.Clear();
            keys.AddRange(newKeys);
            newTouches.Clear();
            newKeys.Clear();
        }

        internal static void Reset()
        {
            newTouches.Clear();
            newKeys.Clear();
            keys.Clear();
            current = new Touch[0];
            pressed = false;
            mousePosition = Vector3.zero;
        }
    }
}

// Stand-in for UnityEngine.Input, Touch and TouchPhase: reads the state that UnityEngine.StandIn.InputState holds.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// Always false here, while Unity reports whether the device measures touch pressure.
        /// </summary>
        public static bool touchPressureSupported { get { return false; } }
        public static Vector3 mousePosition { get { return InputState.MousePosition; } }
        public static int touchCount { get { return InputState.TouchCount; } }

        public static bool GetKey(KeyCode key) { return InputState.Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return InputState.Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return InputState.Up.Contains(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
            {
                throw new System.ArgumentException("Index out of bounds.");
            }
            return InputState.Touch;
        }
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}

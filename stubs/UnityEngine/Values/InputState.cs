// Stand-in helper (not Unity API): the keys, mouse button and touch that host and tests deliver between frames.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class InputState
    {
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseAtEnd = new HashSet<KeyCode>();
        static Vector3 mouse;
        static Vector3 lastFrameMouse;

        internal static Vector3 MousePosition { get { return mouse; } }

        internal static int TouchCount
        {
            get { return Held.Contains(KeyCode.Mouse0) || Up.Contains(KeyCode.Mouse0) ? 1 : 0; }
        }

        // The first finger follows mouse button 0, as on a phone.
        internal static Touch Touch
        {
            get
            {
                TouchPhase phase = TouchPhase.Stationary;
                if (Down.Contains(KeyCode.Mouse0))
                {
                    phase = TouchPhase.Began;
                }
                else if (Up.Contains(KeyCode.Mouse0))
                {
                    phase = TouchPhase.Ended;
                }
                else if (mouse != lastFrameMouse)
                {
                    phase = TouchPhase.Moved;
                }
                Touch touch = new Touch();
                touch.phase = phase;
                touch.position = mouse;
                touch.pressure = 1f;
                touch.maximumPossiblePressure = 1f;
                return touch;
            }
        }

        public static void Reset()
        {
            Held.Clear();
            Down.Clear();
            Up.Clear();
            releaseAtEnd.Clear();
            mouse = Vector3.zero;
            lastFrameMouse = Vector3.zero;
        }

        // Down and held on the next frame, up on the frame after.
        public static void PressKey(KeyCode key)
        {
            Press(key);
            releaseAtEnd.Add(key);
        }

        // Moves the pointer; down/up change mouse button 0 (and the first touch) from the next frame on.
        public static void SetMouse(Vector3 position, bool down)
        {
            mouse = position;
            if (down)
            {
                Press(KeyCode.Mouse0);
                releaseAtEnd.Remove(KeyCode.Mouse0);
            }
            else if (Down.Contains(KeyCode.Mouse0))
            {
                releaseAtEnd.Add(KeyCode.Mouse0);
            }
            else if (Held.Remove(KeyCode.Mouse0))
            {
                Up.Add(KeyCode.Mouse0);
            }
        }

        public static void EndFrame()
        {
            Down.Clear();
            Up.Clear();
            foreach (KeyCode key in releaseAtEnd)
            {
                Held.Remove(key);
                Up.Add(key);
            }
            releaseAtEnd.Clear();
            lastFrameMouse = mouse;
        }

        static void Press(KeyCode key)
        {
            if (Held.Add(key))
            {
                Down.Add(key);
            }
        }
    }
}

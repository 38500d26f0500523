// Stand-in for Unity's Input and KeyCode: nothing is pressed unless Input.PressKey or Input.Tap (non-Unity) was called.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        Mouse0 = 323,
    }

    public struct Touch
    {
        public int fingerId;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static bool framePrepared;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return 0; }
        }

        // Non-Unity: the key counts as pressed during the next frame (GetKeyDown/GetKey), released the frame after.
        public static void PressKey(KeyCode key)
        {
            pending.Add(key);
        }

        // Non-Unity: a tap at that screen point: the mouse moves there and Mouse0 is pressed as by PressKey.
        public static void Tap(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            PressKey(KeyCode.Mouse0);
        }

        // Prepares the frame's key state the first time it is asked for in a frame.
        private static void Prepare()
        {
            if (framePrepared)
            {
                return;
            }
            framePrepared = true;
            foreach (KeyCode k in pending)
            {
                down.Add(k);
            }
            pending.Clear();
        }

        internal static void EndFrame()
        {
            Prepare();
            up.Clear();
            foreach (KeyCode k in down)
            {
                up.Add(k);
            }
            down.Clear();
            framePrepared = false;
        }

        internal static void ResetAll()
        {
            pending.Clear();
            down.Clear();
            up.Clear();
            framePrepared = false;
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            Prepare();
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            Prepare();
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            Prepare();
            return up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }
    }
}

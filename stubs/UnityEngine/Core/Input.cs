// Stand-in for the game engine (UnityEngine): Input, as on a touch device: the player's commands set
// fingers and keys (Player.SetPointer, SetTouch, PressKey); each frame turns them into touches, with
// finger 0 also giving the mouse, as the engine does on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    /// <summary>
    /// Only five key codes exist here, with the same numbers Unity gives them; Unity's enum has
    /// many more.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Space = 32, Q = 113, R = 114 }

    /// <summary>
    /// This Touch has only finger id, position, position change and phase; Unity's Touch also
    /// reports fields such as tapCount, deltaTime and pressure.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        class Finger { public bool down, wasDown, began; public Vector2 pos, lastPos; }

        static readonly SortedDictionary<int, Finger> s_Fingers = new SortedDictionary<int, Finger>();
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];
        static bool s_MouseDown, s_MouseHeld, s_MouseUp;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The scroll delta is always zero here, as if there were no mouse wheel; Unity reports the
        /// wheel's movement.
        /// </summary>
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        internal static void SetFinger(int id, bool down, Vector2 position)
        {
            Finger f;
            if (!s_Fingers.TryGetValue(id, out f)) { if (!down) return; s_Fingers[id] = f = new Finger { pos = position, lastPos = position }; }
            if (down && !f.down) f.began = true;
            f.down = down;
            f.pos = position;
        }

        internal static void PressKey(KeyCode key) { s_Pressed.Add(key); }

        // The frame's input: phases from what the fingers did since the last frame.
        internal static void BeginFrame()
        {
            var list = new List<Touch>();
            foreach (var p in new List<KeyValuePair<int, Finger>>(s_Fingers))
            {
                Finger f = p.Value;
                bool down = f.down || f.began && !f.wasDown;
                f.began = false;
                if (!down && !f.wasDown) { s_Fingers.Remove(p.Key); continue; }
                TouchPhase phase = !f.wasDown ? TouchPhase.Began : !down ? TouchPhase.Ended : f.pos != f.lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
                list.Add(new Touch { fingerId = p.Key, position = f.pos, deltaPosition = f.wasDown ? f.pos - f.lastPos : Vector2.zero, phase = phase });
                f.wasDown = down;
                f.lastPos = f.pos;
            }
            s_Touches = list.ToArray();
            bool held = s_Touches.Length > 0 && s_Touches[0].fingerId == 0 && s_Touches[0].phase != TouchPhase.Ended;
            s_MouseDown = held && !s_MouseHeld;
            s_MouseUp = !held && s_MouseHeld;
            s_MouseHeld = held;
            Finger f0;
            if (s_Fingers.TryGetValue(0, out f0)) mousePosition = f0.pos;
            s_Up.Clear();
            foreach (KeyCode k in s_Held) if (!s_Pressed.Contains(k)) s_Up.Add(k);
            s_Down.Clear();
            foreach (KeyCode k in s_Pressed) if (!s_Held.Contains(k)) s_Down.Add(k);
            s_Held.Clear();
            s_Held.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }

        internal static void Reset()
        {
            s_Fingers.Clear(); s_Pressed.Clear(); s_Held.Clear(); s_Down.Clear(); s_Up.Clear();
            s_Touches = new Touch[0];
            s_MouseDown = s_MouseHeld = s_MouseUp = false;
            mousePosition = Vector3.zero;
        }
    }
}

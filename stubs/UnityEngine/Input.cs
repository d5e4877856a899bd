// Stand-in for the Unity engine's input: keys, mouse buttons, the Horizontal/Vertical axes and the mouse
// position, all set by play's script commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, D, E, K, L, Q, R, S, T, W, Y, Space, Tab, Escape, LeftControl,
        Alpha1, Alpha2, Alpha3, Alpha4, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>(), release = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>play: the key goes down (or up) at the start of the next frame.</summary>
        internal static void Set(KeyCode key, bool pressed)
        {
            if (pressed) { pendingDown.Add(key); pendingUp.Remove(key); }
            else { pendingUp.Add(key); }
        }

        /// <summary>play: the key is held for the next frame only.</summary>
        internal static void Tap(KeyCode key)
        {
            Set(key, true);
            release.Add(key);
        }

        internal static void Reset()
        {
            foreach (var set in new[] { held, down, up, pendingDown, pendingUp, release }) set.Clear();
            mousePosition = Vector3.zero;
            EventSystems.EventSystem.pointerOver = null;
        }

        internal static void BeginFrame()
        {
            foreach (KeyCode k in release) if (!pendingDown.Contains(k)) pendingUp.Add(k);
            release.RemoveWhere(pendingUp.Contains);
            foreach (KeyCode k in pendingDown) if (held.Add(k)) down.Add(k);
            foreach (KeyCode k in pendingUp) if (held.Remove(k)) up.Add(k);
            pendingDown.Clear();
            pendingUp.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);

        /// <summary>Horizontal: A/D and the left/right arrows; Vertical: S/W and down/up; -1..1.</summary>
        public static float GetAxis(string axisName)
        {
            bool h = axisName == "Horizontal";
            float v = 0;
            if (GetKey(h ? KeyCode.D : KeyCode.W) || GetKey(h ? KeyCode.RightArrow : KeyCode.UpArrow)) v += 1;
            if (GetKey(h ? KeyCode.A : KeyCode.S) || GetKey(h ? KeyCode.LeftArrow : KeyCode.DownArrow)) v -= 1;
            return v;
        }
    }
}

// Stand-in for the Unity engine's Input: keys, the Fire1/Fire2/Jump buttons, the pointer and touches,
// as the host feeds them for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        static readonly List<Touch> touchList = new List<Touch>();
        public static Vector3 mousePosition;

        public static Touch[] touches { get { return touchList.ToArray(); } }

        static string keyName(KeyCode k)
        {
            switch (k)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.Escape: return "escape";
                default: return k.ToString().ToLowerInvariant();
            }
        }

        /// <summary>
        /// An unknown key name gives false here, unlike Unity, which throws an ArgumentException
        /// for it.
        /// </summary>
        public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
        public static bool GetKey(KeyCode k) { return GetKey(keyName(k)); }
        public static bool GetKeyDown(KeyCode k) { return GetKeyDown(keyName(k)); }
        public static bool GetKeyUp(KeyCode k) { return GetKeyUp(keyName(k)); }
        /// <summary>
        /// Any button name is accepted and reads false unless the host pressed it, unlike Unity,
        /// which throws for a button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return held.Contains("button:" + name); }
        public static bool GetButtonDown(string name) { return down.Contains("button:" + name); }
        public static bool GetButtonUp(string name) { return up.Contains("button:" + name); }

        /// <summary>Host: a key ("escape", "up", "down") or a button ("button:Fire1") goes down.</summary>
        public static void Press(string name) { name = name.StartsWith("button:") ? name : name.ToLowerInvariant(); if (held.Add(name)) down.Add(name); }
        /// <summary>Host: a key or button comes up.</summary>
        public static void Release(string name) { name = name.StartsWith("button:") ? name : name.ToLowerInvariant(); if (held.Remove(name)) up.Add(name); }
        /// <summary>Host: a touch for the coming frame.</summary>
        public static void AddTouch(Touch t) { touchList.Add(t); }

        internal static void endFrame() { down.Clear(); up.Clear(); touchList.Clear(); }
        internal static void reset() { held.Clear(); endFrame(); mousePosition = Vector3.zero; }
    }
}

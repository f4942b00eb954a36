// Stand-in for the Unity engine's input, time and debug services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The keys the game reads.
    /// </summary>
    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Space,
        RightShift,
        RightControl
    }

    /// <summary>
    /// Keyboard state of the current frame.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _down = new HashSet<KeyCode>();

        // The host calls it once per frame.
        public static void SetHeldKeys(params KeyCode[] keys)
        {
            _down = new HashSet<KeyCode>(keys);
            _down.ExceptWith(_held);
            _held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => _held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
    }

    /// <summary>
    /// Frame timing.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// Console logging; drawing is the renderer's and does nothing here.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}

namespace UnityEngine.UI
{
}

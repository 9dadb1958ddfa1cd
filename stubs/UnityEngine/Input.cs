// A stand-in for the Unity engine: input, screen and console, with only the members the project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, D, E, Q, R, S, W, UpArrow, DownArrow, Delete
    }

    /// <summary>
    /// What Engine.SetInput gave for this frame; "down" means held now and not in the frame before.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        private static bool mouseButton;
        private static bool mouseButtonBefore;

        public static Vector3 mousePosition { get; private set; }

        internal static void Next(HashSet<KeyCode> nextKeys, bool nextMouseButton, Vector3 nextMousePosition)
        {
            keysBefore = keys;
            keys = nextKeys;
            mouseButtonBefore = mouseButton;
            mouseButton = nextMouseButton;
            mousePosition = nextMousePosition;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !keysBefore.Contains(key);
        }

        // Only the left button (0) is modelled.
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseButton;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetMouseButton(button) && !mouseButtonBefore;
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}

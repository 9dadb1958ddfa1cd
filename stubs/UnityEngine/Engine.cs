// A stand-in for the Unity engine: its own part, which runs the scene's scripts frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene, runs one frame of its scripts, and takes the input for the next frame.
    /// </summary>
    public static class Engine
    {
        internal static List<Transform> roots = new List<Transform>();
        private static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        private static bool nextMouseButton;
        private static Vector3 nextMousePosition;

        internal static void Awake(MonoBehaviour script)
        {
            scripts.Add(script);
            Call(script, "Awake");
        }

        /// <summary>
        /// Start for scripts that have not started yet, then every script's Update, then LateUpdate.
        /// </summary>
        public static void Frame()
        {
            Input.Next(nextKeys, nextMouseButton, nextMousePosition);
            scripts.RemoveAll(script => script == null);
            MonoBehaviour[] now = scripts.ToArray();
            foreach (MonoBehaviour script in now)
            {
                if (script != null && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour script in now)
                {
                    if (script != null)
                    {
                        Call(script, method);
                    }
                }
            }
        }

        /// <summary>
        /// The keys and mouse button held, and the cursor, from the next frame on.
        /// </summary>
        public static void SetInput(IEnumerable<KeyCode> keys, bool mouseButton, Vector3 mousePosition)
        {
            nextKeys = new HashSet<KeyCode>(keys);
            nextMouseButton = mouseButton;
            nextMousePosition = mousePosition;
        }

        public static void Clear()
        {
            roots.Clear();
            scripts.Clear();
            SetInput(new KeyCode[0], false, new Vector3());
            Input.Next(nextKeys, nextMouseButton, nextMousePosition);
        }

        internal static IEnumerable<T> Components<T>(List<Transform> transforms) where T : Component
        {
            foreach (Transform transform in transforms.ToArray())
            {
                foreach (Component component in transform.gameObject.components)
                {
                    if (component is T)
                    {
                        yield return (T)component;
                    }
                }
                foreach (T component in Components<T>(transform.children))
                {
                    yield return component;
                }
            }
        }

        // Found by name, as the engine does; an exception is logged and the frame goes on.
        private static void Call(MonoBehaviour script, string method)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                info?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

// A stand-in for the Unity engine: the scene's objects, with only the members the project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool IsAlive()
        {
            return !destroyed;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = (object)a == null || !a.IsAlive();
            bool bIsNull = (object)b == null || !b.IsAlive();
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Unity also sets the copy's rotation, but this stub ignores the rotation argument.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Instantiate(original, parent);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Copies the object with its components and children under parent, keeping its local
        /// position, then wakes the copied scripts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            GameObject copy = Copy(original, parent, scripts);
            scripts.ForEach(Engine.Awake);
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, List<MonoBehaviour> scripts)
        {
            // Unity names a copy after the original with "(Clone)" appended, but here the copy
            // keeps the original's name unchanged.
            GameObject copy = new GameObject(original.name);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // Unity copies serialized fields and redirects references inside the copied
                // hierarchy to the copies, but this shallow clone keeps every field of the
                // original, references included.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour)
                {
                    scripts.Add((MonoBehaviour)clone);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, scripts);
            }
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at once.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Unity destroys an object only after the current frame's updates, but here it leaves
            // its parent's children and GameObject.Find before the call returns.
            Transform.Siblings(obj.transform.parent).Remove(obj.transform);
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public Transform transform { get; }

        internal override bool IsAlive()
        {
            return !destroyed && ((object)transform.parent == null || transform.parent.gameObject.IsAlive());
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.Awake(component as MonoBehaviour);
            }
            return component;
        }

        /// <summary>
        /// Finds an object by its path from the scene's top, e.g. "Containers/Point".
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            Transform found = Engine.roots.Find(root => root.gameObject.name == names[0]);
            for (int i = 1; found != null && i < names.Length; i++)
            {
                found = found.Find(names[i]);
            }
            return found == null ? null : found.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal override bool IsAlive()
        {
            return gameObject.IsAlive();
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// Position and hierarchy only: the scripts neither rotate nor scale anything.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get { return (object)parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = (object)parent == null ? value : value - parent.position; }
        }

        // A new parent keeps the object where it stands in the world.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                Siblings(parentTransform).Remove(this);
                parentTransform = value;
                Siblings(parentTransform).Add(this);
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal static List<Transform> Siblings(Transform parent)
        {
            return (object)parent == null ? Engine.roots : parent.children;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }
    }
}

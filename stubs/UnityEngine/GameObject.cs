// Stand-in for UnityEngine.GameObject (Unity engine): a named, activatable holder of components in the transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Components sit in a list with the Transform at index 0, so transform is a fixed lookup.
    /// Adding a RectTransform replaces that entry with one that keeps the old local pose, parent
    /// slot and children, and marks the old Transform destroyed. Active state is read up the parent
    /// chain, and child searches and Find walk the same parent and child links.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_asset;
        internal bool m_pending;
        internal bool m_dontDestroy;

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            EngineHost.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.m_parent;
                return m_activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            EngineHost.RefreshHierarchy(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
                return transform is RectTransform ? transform : ReplaceTransform();
            // No [RequireComponent] or [DisallowMultipleComponent] check happens here, whereas
            // Unity adds required components and refuses a duplicate.
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        RectTransform ReplaceTransform()
        {
            Transform old = transform;
            var rect = new RectTransform();
            rect.m_gameObject = this;
            rect.m_localPosition = old.m_localPosition;
            rect.m_localRotation = old.m_localRotation;
            rect.m_localScale = old.m_localScale;
            rect.m_parent = old.m_parent;
            if (old.m_parent != null)
                old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rect;
            foreach (Transform child in old.m_children)
                child.m_parent = rect;
            rect.m_children.AddRange(old.m_children);
            old.m_children.Clear();
            old.m_parent = null;
            old.m_destroyed = true;
            m_components[0] = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
                Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.m_activeSelf)
                return;
            foreach (Component c in go.m_components)
            {
                if (c is T)
                    found.Add((T)(object)c);
            }
            foreach (Transform child in go.transform.m_children)
                Collect(child.gameObject, found, includeInactive);
        }

        // A plain name, a relative path ("Level/CanvasUI": a child named CanvasUI of an object named Level) or a path
        // from a root ("/GameLayer/Floor/HighJumper"); only active scene objects are found.
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            string[] parts = (fromRoot ? name.Substring(1) : name).Split('/');
            foreach (GameObject go in EngineHost.s_objects)
            {
                if (!go.m_destroyed && go.activeInHierarchy && Matches(go.transform, parts, fromRoot))
                    return go;
            }
            return null;
        }

        static bool Matches(Transform t, string[] parts, bool fromRoot)
        {
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                    return false;
                t = t.m_parent;
            }
            return !fromRoot || t == null;
        }
    }
}

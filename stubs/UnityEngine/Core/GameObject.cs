// Stand-in for Unity's UnityEngine.GameObject (engine), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [StandInState] internal List<Component> m_components = new List<Component>();
        [StandInState] internal Transform m_transform;
        [StandInState] internal bool m_active = true;
        [StandInState] internal bool m_asset;
        [StandInState] internal bool m_keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }
        internal GameObject(string name, bool rectTransform)
        {
            m_name = name;
            Runtime.gameObjects.Add(this);
            Transform tr = rectTransform ? new RectTransform() : new Transform();
            tr.m_go = this;
            m_components.Add(tr);
            m_transform = tr;
            Runtime.roots.Add(tr);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_active || m_destroyed) return false;
                Transform p = m_transform.m_parent;
                return p == null ? !m_asset : p.m_go.activeInHierarchy;
            }
        }
        [Obsolete("use activeSelf / SetActive")]
        public bool active { get { return activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_active == value || m_destroyed) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (was != activeInHierarchy) Runtime.ActivationChanged(this, !was);
        }

        public Component AddComponent(Type componentType) { return Runtime.AddComponent(this, componentType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }
        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in m_transform.m_children.ToArray())
            {
                c = ch.m_go.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents(type));
            foreach (Transform ch in m_transform.m_children.ToArray()) ch.m_go.CollectInChildren(type, includeInactive, list);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ConvertAll(c => (T)(object)c).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_go.activeInHierarchy) continue;
                Component c = t.m_go.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            List<T> list = new List<T>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
                if (t.m_go.activeInHierarchy) list.AddRange(t.m_go.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            bool found = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) found |= Runtime.SendMessage(mb, methodName, null);
            if (!found)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active objects only; "a/b" is a b whose parent is a ("/a/b": a is a root).
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Runtime.gameObjects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                Transform t = go.m_transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.m_go.m_name == parts[i]) { t = t.m_parent; i--; }
                if (i < 0 && (!fromRoot || t == null)) return go;
            }
            return null;
        }
    }
}

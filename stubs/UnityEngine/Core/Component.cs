// Stand-in for Unity's UnityEngine.Component (engine), written from the game's calls.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [StandInState] internal GameObject m_go;
        // Set in the scene or a prefab (added while the host builds a scene), not added by the game's code at run time.
        [StandInState] internal bool m_fromScene;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go != null ? m_go.m_transform : null; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public Component GetComponentInChildren(Type t, bool includeInactive) { return m_go.GetComponentInChildren(t, includeInactive); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return m_go.GetComponentsInParent<T>(); }

        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
    }
}

// Stand-in for Unity's UnityEngine.Object (engine), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Marks the stand-in's own bookkeeping fields, which Instantiate does not copy.
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class StandInStateAttribute : Attribute { }

    public class Object
    {
        [StandInState] static int nextId;
        [StandInState] internal int m_id = ++nextId;
        [StandInState] internal bool m_destroyed;
        [StandInState] internal string m_name = "";

        public string name
        {
            get { return this is Component c ? (c.m_go != null ? c.m_go.m_name : "") : m_name; }
            set { if (this is Component c) { if (c.m_go != null) c.m_go.m_name = value; } else m_name = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !this); }
        public override int GetHashCode() { return m_id; }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Runtime.ScheduleDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // For a child, this marks its root object, whereas Unity applies DontDestroyOnLoad
            // only to root GameObjects or to components on them.
            go = go.transform.root.gameObject;
            go.m_keep = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }

        public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }
        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Object o in Runtime.FindLive(type, includeInactive)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T), false); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return (T)FindObjectOfType(typeof(T), includeInactive); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> live = Runtime.FindLive(type, false);
            Object[] typed = (Object[])Array.CreateInstance(type, live.Count);
            live.CopyTo(typed);
            return typed;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return Runtime.FindLive(typeof(T), includeInactive).ConvertAll(o => (T)o).ToArray(); }
    }
}

// Stand-in for Unity's Instantiate (engine internals): deep copy of a GameObject tree, written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool setPosRot, Vector3 pos, Quaternion rot)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.m_go;
            if (srcRoot == null)
            {
                // Other objects get a shallow memberwise copy, so their reference fields stay
                // shared with the original; Unity copies their serialized data instead.
                Object copy = (Object)memberwiseClone.Invoke(original, null);
                copy.m_id = new Object().m_id;
                copy.m_name = original.m_name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            Runtime.suspend++;
            GameObject root;
            try
            {
                root = CopyTree(srcRoot, map, pairs);
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
                root.m_name = srcRoot.m_name + "(Clone)";
                Transform t = root.m_transform, src = srcRoot.m_transform;
                if (parent != null) t.SetParent(parent, false);
                if (setPosRot)
                {
                    t.position = pos;
                    t.rotation = rot;
                }
                else if (parent == null)
                {
                    t.position = src.position;
                    t.rotation = src.rotation;
                }
            }
            finally { Runtime.suspend--; }
            Runtime.Activate(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.m_name, src.m_transform is RectTransform);
            map[src] = g;
            g.m_active = src.m_active;
            foreach (Component c in src.m_components)
            {
                if (c.m_destroyed) continue;
                Component copy;
                if (c is Transform)
                    copy = g.m_transform;
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.m_go = g;
                    copy.m_fromScene = c.m_fromScene;
                    g.m_components.Add(copy);
                    if (copy is MonoBehaviour mb) Runtime.behaviours.Add(mb);
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform ch in src.m_transform.m_children)
            {
                GameObject cc = CopyTree(ch.m_go, map, pairs);
                Transform ct = cc.m_transform;
                Runtime.roots.Remove(ct);
                ct.m_parent = g.m_transform;
                g.m_transform.m_children.Add(ct);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            // Every instance field is copied, including private ones without SerializeField; only
            // NonSerialized and StandInState fields are skipped, whereas Unity copies only the
            // fields it serializes.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(StandInStateAttribute), false) || f.IsNotSerialized) continue;
                    object v = f.GetValue(src);
                    bool copy;
                    object nv = CopyValue(v, map, out copy);
                    if (copy) f.SetValue(dst, nv);
                }
        }

        // Whether values of this type are copied (as Unity serializes them); delegates become null.
        static bool Copied(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Copied(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copied(t.GetGenericArguments()[0]);
            return t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) || t == typeof(object) || t.IsInterface;
        }

        // copy false: the value is not copied (the fresh instance keeps its own).
        static object CopyValue(object v, Dictionary<object, object> map, out bool copy)
        {
            copy = true;
            if (v == null) return null;
            if (v is Object o)
            {
                object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            if (v is Delegate) return null;
            Type vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || v is decimal) return v;
            object done;
            // A reference object met twice maps to one copy, so shared references and cycles
            // survive; Unity's plain serialization gives each shared class instance its own copy.
            if (!vt.IsValueType && map.TryGetValue(v, out done)) return done;
            if (vt.IsArray || vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.IsArray ? vt.GetElementType() : vt.GetGenericArguments()[0];
                if (!Copied(et)) { copy = false; return null; }
            }
            if (vt.IsArray)
            {
                Array a = (Array)v;
                // A multidimensional array gets a shallow copy here, while Unity does not
                // serialize such arrays.
                if (a.Rank != 1) return a.Clone();
                Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                {
                    bool c;
                    object e = CopyValue(a.GetValue(i), map, out c);
                    na.SetValue(c ? e : a.GetValue(i), i);
                }
                return na;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(vt);
                map[v] = nl;
                foreach (object item in (IList)v)
                {
                    if (item is Delegate) continue;
                    bool c;
                    object e = CopyValue(item, map, out c);
                    nl.Add(c ? e : item);
                }
                return nl;
            }
            // Only Serializable types from the assembly that holds UnityEngine.Object here are
            // deep-copied; Unity does this for any serializable class, the game's own included.
            if (vt.Assembly == typeof(Object).Assembly && vt.IsDefined(typeof(SerializableAttribute), false))
            {
                if (vt.IsValueType)
                {
                    object boxed = memberwiseClone.Invoke(v, null);
                    CopyFields(v, boxed, vt, map);
                    return boxed;
                }
                object n = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
                map[v] = n;
                CopyFields(v, n, vt, map);
                return n;
            }
            if (vt.IsValueType) return v;
            copy = false;
            return null;
        }
    }
}

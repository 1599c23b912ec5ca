// Stand-in for Unity's player loop (engine internals): live objects, messages, coroutines, invokes, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public float rate;
        }

        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<Transform> roots = new List<Transform>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static int suspend;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsAbstract) { m = mi; break; }
            methods[(type, name)] = m;
            return m;
        }

        // Calls a message by name; a returned IEnumerator runs as a coroutine unless asked for.
        internal static object CallByName(MonoBehaviour mb, string name, object arg, bool returnEnumerator)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
            {
                if (returnEnumerator) Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            object r = null;
            try
            {
                r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            if (!returnEnumerator && r is IEnumerator en && !mb.m_destroyed) StartCoroutine(mb, en, null);
            return r;
        }

        internal static void Call(MonoBehaviour mb, string name) { CallByName(mb, name, null, false); }

        internal static bool SendMessage(MonoBehaviour mb, string name, object arg)
        {
            if (FindMethod(mb.GetType(), name) == null) return false;
            CallByName(mb, name, arg, false);
            return true;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.m_destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go.m_transform)) return go.m_transform;
                return ReplaceTransform(go, (Transform)Activator.CreateInstance(type, true));
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = go;
            c.m_fromScene = suspend > 0;
            go.m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Add(mb);
                Wake(mb);
            }
            return c;
        }

        static Transform ReplaceTransform(GameObject go, Transform t)
        {
            Transform old = go.m_transform;
            t.m_go = go;
            t.m_localPosition = old.m_localPosition;
            t.m_localRotation = old.m_localRotation;
            t.m_localScale = old.m_localScale;
            t.m_parent = old.m_parent;
            t.m_children = old.m_children;
            foreach (Transform ch in t.m_children) ch.m_parent = t;
            List<Transform> siblings = old.m_parent != null ? old.m_parent.m_children : roots;
            siblings[siblings.IndexOf(old)] = t;
            go.m_components[0] = t;
            go.m_transform = t;
            old.m_destroyed = true;
            return t;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.m_destroyed || !mb.m_go.activeInHierarchy) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.m_destroyed && mb.m_enabled && !mb.m_onEnabled && mb.m_go.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_onEnabled) return;
            mb.m_onEnabled = false;
            Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_enabled) { if (mb.m_awoken) Wake(mb); }
            else Disable(mb);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (active) Activate(go);
            else Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (suspend > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform ch in go.m_transform.m_children.ToArray())
                if (ch.m_go.m_active) Activate(ch.m_go);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopCoroutines(mb, x => true);
                }
            foreach (Transform ch in go.m_transform.m_children.ToArray()) Deactivate(ch.m_go);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is GameObject g && g.m_transform.root.m_go.m_asset || obj is Component c && c.m_go != null && c.m_go.m_transform.root.m_go.m_asset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.m_time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb, x => true); }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy");
                Transform t = go.m_transform;
                (t.m_parent != null ? t.m_parent.m_children : roots).Remove(t);
                t.m_parent = null;
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components) Forget(c);
                    g.m_destroyed = true;
                    gameObjects.Remove(g);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                if (comp is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopCoroutines(mb, x => true);
                    if (mb.m_awoken) Call(mb, "OnDestroy");
                }
                comp.m_go.m_components.Remove(comp);
                Forget(comp);
            }
            else obj.m_destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) invokes.RemoveAll(i => i.owner == mb);
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform ch in go.m_transform.m_children) Collect(ch.m_go, list);
        }

        internal static List<Object> FindLive(Type type, bool includeInactive)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in gameObjects)
            {
                if (go.m_destroyed || (includeInactive ? go.m_transform.root.m_go.m_asset : !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                else foreach (Component c in go.m_components)
                        if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (mb.m_destroyed || !mb.m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_owner = mb, m_routine = routine, m_method = method };
            co.m_stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines)
                if (co.m_owner == mb && which(co)) co.m_done = true;
        }

        // Runs a coroutine until its next yield.
        static void Step(Coroutine co)
        {
            co.m_lastFrame = Time.frameCount;
            co.m_wait = null;
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_done = true;
                    break;
                }
                if (co.m_done) break;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) co.m_done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                if (y is WaitForSeconds ws) co.m_resumeAt = Time.m_time + ws.m_Seconds;
                return;
            }
            coroutines.Remove(co);
            foreach (Coroutine waiting in coroutines.ToArray())
                if (waiting.m_wait == co && !waiting.m_done) Step(waiting);
        }

        // phase: 0 update, 1 end of frame, 2 fixed update
        internal static void RunCoroutines(int phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_done || co.m_owner.m_destroyed) { co.m_done = true; coroutines.Remove(co); continue; }
                object w = co.m_wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = phase == 1;
                else if (w is WaitForFixedUpdate) ready = phase == 2;
                else if (phase != 0 || co.m_lastFrame == Time.frameCount) ready = false;
                else if (w is WaitForSeconds) ready = Time.m_time + 1e-6 >= co.m_resumeAt;
                else if (w is Coroutine c) ready = c.m_done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = true;
                if (ready) Step(co);
            }
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.m_time + time, rate = rate });
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.m_destroyed) { invokes.Remove(e); continue; }
                if (Time.m_time + 1e-6 < e.time) continue;
                if (e.rate > 0f) e.time += e.rate;
                else invokes.Remove(e);
                if (FindMethod(e.owner.GetType(), e.method) == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, e.method);
            }
        }

        // ---- triggers ----
        // Pairs (trigger, other collider) whose boxes overlapped at the last physics step.
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // After each physics step: OnTriggerEnter/Stay/Exit to both objects of every trigger collider that overlaps a
        // collider of another object tree.
        internal static void RunTriggers()
        {
            // Unity raises trigger messages only when one collider of the pair is a trigger and
            // one of the two has a Rigidbody, and it tests the colliders' real shapes. This stub
            // needs no Rigidbody, compares only the two colliders' bounds as boxes, and skips
            // every pair whose colliders share a root Transform.
            List<Collider> colliders = FindLive(typeof(Collider), false).ConvertAll(o => (Collider)o).FindAll(c => c.enabled);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in colliders)
                if (t.isTrigger)
                    foreach (Collider o in colliders)
                        if (o.transform.root != t.transform.root && (!o.isTrigger || t.m_id < o.m_id) && Overlap(t.bounds, o.bounds))
                            now.Add((t, o));
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider, Collider) pair in now)
                SendTrigger(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) pair in before)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    SendTrigger(pair, "OnTriggerExit");
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            for (int i = 0; i < 3; i++)
                if (a.min[i] > b.max[i] || b.min[i] > a.max[i]) return false;
            return true;
        }

        static void SendTrigger((Collider, Collider) pair, string message)
        {
            foreach ((GameObject go, Collider other) in new[] { (pair.Item1.gameObject, pair.Item2), (pair.Item2.gameObject, pair.Item1) })
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed && mb.isActiveAndEnabled) SendMessage(mb, message, other);
        }

        // ---- frame phases ----
        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.m_started && !mb.m_destroyed && mb.m_awoken && mb.isActiveAndEnabled && !DestroyedThisFrame(mb))
                    {
                        mb.m_started = true;
                        any = true;
                        Call(mb, "Start");
                    }
            }
        }

        // An object given to Destroy (no delay) gets no Start before it goes.
        static bool DestroyedThisFrame(MonoBehaviour mb)
        {
            foreach (KeyValuePair<Object, double> e in destroyQueue)
            {
                if (e.Value > Time.m_time + 1e-6) continue;
                if (e.Key == mb) return true;
                for (Transform t = mb.transform; t != null; t = t.m_parent)
                    if (e.Key == t.m_go) return true;
            }
            return false;
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled) Call(mb, message);
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_destroyed && mb.isActiveAndEnabled && FindMethod(mb.GetType(), message) != null) CallByName(mb, message, arg, false);
        }

        internal static void RunDestroys()
        {
            List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(e => Time.m_time + 1e-6 >= e.Value);
            destroyQueue.RemoveAll(e => Time.m_time + 1e-6 >= e.Value);
            foreach (KeyValuePair<Object, double> e in due) DestroyNow(e.Key);
            behaviours.RemoveAll(b => b.m_destroyed);
        }

        // Every scene object goes (kept ones too); assets (prefabs) stay.
        internal static void Clear()
        {
            foreach (Transform t in roots.ToArray())
                if (!t.m_go.m_asset) DestroyNow(t.m_go);
            gameObjects.RemoveAll(g => g.m_destroyed);
            behaviours.RemoveAll(b => b.m_destroyed);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            touching.Clear();
            suspend = 0;
        }
    }
}

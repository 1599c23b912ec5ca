// Stand-in for Unity's UnityEngine.Events.UnityEventBase (engine), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Holds the Inspector's (persistent) listeners, which Instantiate copies onto the copy's own objects, and
    /// the runtime listeners, which it does not; Invoke calls the persistent ones, then a copy of the runtime list, each
    /// in the order they were added.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        class PersistentCall
        {
            public Object target;
            public string method;
            public object argument;
        }

        readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();
        protected readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected Delegate[] Current() { return listeners.ToArray(); }

        public void RemoveAllListeners() { listeners.Clear(); }

        // Stand-in only: what a scene sets in the Inspector, a public method of target with no parameter or one
        // (the argument).
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        // Stand-in only: whether the Inspector wired this event to target's method.
        public bool CallsPersistent(Object target, string method)
        {
            return persistentCalls.Exists(call => call.target == target && call.method == method);
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
                if (call.target)
                    call.target.GetType().GetMethod(call.method, call.argument == null ? Type.EmptyTypes : new[] { call.argument.GetType() })
                        .Invoke(call.target, call.argument == null ? null : new[] { call.argument });
        }
    }
}

// Stand-in for Unity's UnityEngine.Events.UnityEventBase (engine), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Holds the runtime listeners; Invoke calls a copy of the list in the order they were added.</summary>
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected Delegate[] Current() { return listeners.ToArray(); }

        public void RemoveAllListeners() { listeners.Clear(); }
    }
}

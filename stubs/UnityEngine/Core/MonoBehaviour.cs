// Stand-in for Unity's UnityEngine.MonoBehaviour (engine), written from the game's calls.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [StandInState] internal bool m_awoken;
        [StandInState] internal bool m_started;
        [StandInState] internal bool m_onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            object r = Runtime.CallByName(this, methodName, null, true);
            return r is IEnumerator e ? Runtime.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, c => c.m_routine == routine); }
        public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.m_method == methodName); }

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }
}

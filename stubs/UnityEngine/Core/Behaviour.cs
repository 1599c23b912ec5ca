// Stand-in for Unity's UnityEngine.Behaviour (engine), written from the game's calls.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [StandInState] internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Runtime.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_go != null && m_go.activeInHierarchy; } }
    }
}

// Stand-in for Unity's UnityEngine.AI.NavMeshAgent (engine), written from the game's calls.
namespace UnityEngine.AI
{
    /// <summary>
    /// Keeps the state that is set; each frame, unless stopped, it walks its transform straight toward its
    /// destination at its speed (no navigation mesh here), facing where it goes, until it is within
    /// stoppingDistance. A MonoBehaviour here so that the stand-in's frame calls its Update.
    /// </summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;

        private Vector3 m_Destination;
        private bool m_HasDestination;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasDestination = true;
            return true;
        }

        void Update()
        {
            if (isStopped || !m_HasDestination)
                return;
            Vector3 toTarget = m_Destination - transform.position;
            float distance = toTarget.magnitude;
            if (distance <= stoppingDistance || distance == 0f)
                return;
            Vector3 direction = toTarget / distance;
            transform.position = transform.position + direction * Mathf.Min(speed * UnityEngine.Time.deltaTime, distance - stoppingDistance);
            if (direction.x != 0 || direction.z != 0)
                transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
        }
    }
}

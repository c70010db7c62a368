// Stand-in for Unity's NavMeshAgent: moves straight to its destination at its speed, facing the way it goes.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [System.NonSerialized] private Vector3 m_Destination;
        [System.NonSerialized] private bool m_HasPath;
        [System.NonSerialized] private bool m_Stopped;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            // Always true here; Unity returns false when the request fails, such as for an agent
            // that is not on a NavMesh.
            return true;
        }

        public void Stop()
        {
            m_Stopped = true;
        }

        public void Resume()
        {
            m_Stopped = false;
        }

        internal override void OnEngineUpdate(float deltaTime)
        {
            if (!m_HasPath || m_Stopped)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 toGo = m_Destination - position;
            if (toGo == Vector3.zero)
            {
                return;
            }
            float step = speed * deltaTime;
            float distance = toGo.magnitude;
            transform.position = distance <= step ? m_Destination : position + toGo / distance * step;
            Vector3 flat = new Vector3(toGo.x, 0f, toGo.z);
            if (flat != Vector3.zero)
            {
                // Turns at once here; Unity turns at the agent's angular speed.
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}

// Stand-in for Unity, not Unity: a NavMeshAgent with no navmesh, walking straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending => false;
        public Vector3 velocity { get; private set; }
        // An agent within 1e-3 of its destination has arrived, whatever the physics did to its height.
        public float remainingDistance
        {
            get { float d = hasPath ? Vector3.Distance(transform.position, destination) : 0; return d > 1e-3f ? d : 0; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        void Update()
        {
            if (!hasPath || isStopped || remainingDistance <= stoppingDistance)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 next = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            Vector3 step = next - transform.position;
            velocity = Time.deltaTime > 0 ? step / Time.deltaTime : Vector3.zero;
            if (step.x != 0 || step.z != 0) transform.rotation = Quaternion.LookRotation(new Vector3(step.x, 0, step.z));
            transform.position = next;
        }
    }
}

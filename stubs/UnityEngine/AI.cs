// Stand-in for Unity's navigation (UnityEngine.AI): the whole ground is walkable, so an agent walks
// straight toward its destination at its speed, a whole step a frame, and halts once within its
// stopping distance.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped, updateRotation = true;
        bool hasDestination;
        Vector3 _destination;

        public Vector3 destination { get => _destination; set => SetDestination(value); }
        public bool SetDestination(Vector3 target) { _destination = target; hasDestination = true; return true; }
        public float remainingDistance => hasDestination ? Vector3.Distance(transform.position, _destination) : 0f;
        public bool CalculatePath(Vector3 target, NavMeshPath path) { path.status = NavMeshPathStatus.PathComplete; return true; }

        internal void Move(float dt)
        {
            if (!hasDestination || isStopped || speed <= 0) return;
            Vector3 d = _destination - transform.position;
            d.y = 0;
            if (d.magnitude <= stoppingDistance) return;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(d);
            transform.position += d.normalized * Mathf.Min(speed * dt, d.magnitude);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving, carveOnlyStationary;
        public float carvingTimeToStationary = 0.5f;
    }
}

// Stand-in for Unity's NavMeshAgent: no navmesh; while enabled on an active object it walks straight (in the
// horizontal plane) towards its destination at `speed`, faces it, and stops there.
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        static NavMeshAgent()
        {
            Engine.FrameHooks += StepAll;
        }

        Vector3 target;

        public float speed { get; set; } = 3.5f;
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            this.target = target;
            hasPath = true;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            // Always succeeds because there is no navmesh to check, whereas Unity's Warp returns
            // false when the position is not near a navmesh.
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        static Vector3 Flat(Vector3 v)
        {
            return new Vector3(v.x, 0, v.z);
        }

        static void StepAll()
        {
            foreach (var go in Engine.SceneObjects.ToList())
            {
                if (go != null && go.activeInHierarchy)
                {
                    foreach (var agent in go.GetComponents<NavMeshAgent>())
                    {
                        agent.Step();
                    }
                }
            }
        }

        void Step()
        {
            if (!enabled || !hasPath)
            {
                return;
            }
            Vector3 pos = transform.position, to = Flat(target - pos);
            float left = to.magnitude;
            if (left < 1e-4f)
            {
                return;
            }
            float step = System.Math.Min(speed * Time.deltaTime, left);
            Vector3 dir = to * (1 / left);
            transform.position = pos + dir * step;
            transform.LookAt(transform.position + dir);
        }
    }
}

// Stand-in for Unity's CharacterController: a capsule collider that Move() shifts without being blocked. The ground
// is the plane y = 0: Move never takes the transform below it, and the controller is grounded when on it.
using System.Linq;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public float slopeLimit { get; set; } = 45;
        public float stepOffset { get; set; } = 0.3f;

        public bool isGrounded
        {
            get { return transform.position.y <= 0.01f; }
        }

        internal override bool Segment(out Vector3 a, out Vector3 b, out float r)
        {
            return Capsule(center, radius, height, 1, out a, out b, out r);
        }

        // Moves by motion (y clamped at the ground) and sends OnControllerColliderHit for every solid collider it then touches.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return CollisionFlags.None;
            }
            Vector3 from = transform.position, to = from + motion;
            var flags = CollisionFlags.None;
            if (to.y <= 0)
            {
                to.y = 0;
                flags = CollisionFlags.Below;
            }
            transform.position = to;
            foreach (var other in Physics.Live().Where(c => !c.isTrigger && c.gameObject != gameObject && Overlap(this, c)).ToList())
            {
                flags |= CollisionFlags.Sides;
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other });
            }
            return flags;
        }
    }
}

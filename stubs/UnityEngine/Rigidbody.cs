// Stand-in for Unity's Rigidbody: only marks an object as a body for trigger messages; nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }
    }
}

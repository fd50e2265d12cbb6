// Stand-in for Unity's Rigidbody: only marks an object as a body for trigger messages; nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
    }
}

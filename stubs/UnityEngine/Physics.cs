// Stand-in for Unity's Physics queries (no physics engine: colliders are plain volumes), RaycastHit,
// CollisionFlags and ControllerColliderHit. Trigger messages are worked out once per frame through Engine.FrameHooks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        // Trigger pairs touching in the last frame, keyed by the two instance ids.
        static Dictionary<long, (Collider, Collider)> touching = new Dictionary<long, (Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Live(layerMask).Where(c => c.Distance(position) <= radius).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float length = Vector3.Distance(start, end);
            if (length <= 0)
            {
                return false;
            }
            Vector3 dir = (end - start) * (1 / length);
            bool found = false;
            foreach (var c in Live(layerMask))
            {
                // Sphere tracing on the collider's distance; a segment that starts inside a collider ignores it, as in Unity.
                if (c.Distance(start) <= 0)
                {
                    continue;
                }
                float t = 0;
                for (int i = 0; i < 64 && t <= length; i++)
                {
                    float d = c.Distance(start + dir * t);
                    if (d <= 1e-3f)
                    {
                        if (!found || t < hitInfo.distance)
                        {
                            hitInfo = new RaycastHit { distance = t };
                            found = true;
                        }
                        break;
                    }
                    t += d;
                }
            }
            return found;
        }

        // Enabled colliders on active scene objects whose layer is in the mask.
        internal static List<Collider> Live(int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (var go in Engine.SceneObjects.ToList())
            {
                if (go != null && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                {
                    list.AddRange(go.GetComponents<Collider>().Where(c => c.enabled));
                }
            }
            return list;
        }

        // Called once per frame: OnTriggerEnter/Stay/Exit between a trigger and a body (CharacterController or Rigidbody).
        // As in Unity, a new object takes part only once its Start has run.
        internal static void UpdateTriggers()
        {
            var all = Live().Where(c => c.started).ToList();
            var now = new Dictionary<long, (Collider, Collider)>();
            foreach (var t in all.Where(c => c.isTrigger))
            {
                bool rigid = t.GetComponent<Rigidbody>() != null;
                foreach (var o in all)
                {
                    if (o.gameObject == t.gameObject || !(rigid || IsBody(o)) || !Collider.Overlap(t, o))
                    {
                        continue;
                    }
                    now[Key(t, o)] = (t, o);
                }
            }
            var messages = new List<(string, Collider, Collider)>();
            foreach (var pair in touching)
            {
                messages.Add((now.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerExit", pair.Value.Item1, pair.Value.Item2));
            }
            foreach (var pair in now.Where(p => !touching.ContainsKey(p.Key)))
            {
                messages.Add(("OnTriggerEnter", pair.Value.Item1, pair.Value.Item2));
            }
            touching = now;
            foreach (var (message, a, b) in messages)
            {
                Send(a, message, b);
                Send(b, message, a);
            }
        }

        static bool IsBody(Collider c)
        {
            return c is CharacterController || c.GetComponent<Rigidbody>() != null;
        }

        static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        static void Send(Collider to, string message, Collider other)
        {
            if (to != null && to.gameObject != null)
            {
                to.gameObject.SendMessage(message, other);
            }
        }
    }

    public struct RaycastHit
    {
        public float distance { get; set; }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Below = 4
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}

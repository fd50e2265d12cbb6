// Stand-in for Unity's Collider, SphereCollider, CapsuleCollider and BoxCollider: world-space volumes from the
// transform's position, rotation and lossyScale, used by Physics queries, triggers and CharacterController.Move.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static Collider()
        {
            Engine.FrameHooks += Physics.UpdateTriggers;
        }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Sphere-like volumes: a segment and a radius in world space. Boxes answer false.
        internal virtual bool Segment(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.position;
            r = 0;
            return true;
        }

        // World distance from p to the volume, 0 inside.
        internal virtual float Distance(Vector3 p)
        {
            Vector3 a, b;
            float r;
            Segment(out a, out b, out r);
            return Math.Max(0, Vector3.Distance(p, Closest(p, a, b)) - r);
        }

        internal static bool Overlap(Collider x, Collider y)
        {
            Vector3 a0, a1, b0, b1;
            float ra, rb;
            bool xs = x.Segment(out a0, out a1, out ra), ys = y.Segment(out b0, out b1, out rb);
            if (xs && ys)
            {
                return SegmentDistance(a0, a1, b0, b1) <= ra + rb;
            }
            if (xs || ys)
            {
                // A box against a sphere or capsule: the capsule's segment sampled at nine points.
                var box = xs ? y : x;
                Vector3 p = xs ? a0 : b0, q = xs ? a1 : b1;
                float r = xs ? ra : rb;
                // Unity tests a box against a sphere or capsule exactly. Here only nine evenly
                // spaced points of the segment are checked against the radius (i = 0..8 at t =
                // i/8). So a thin capsule whose segment passes a box corner between two samples
                // can be reported as apart.
                return Enumerable.Range(0, 9).Any(i => box.Distance(p + (q - p) * (i / 8f)) <= r);
            }
            // Unity tests two boxes exactly. Here they count as touching only when a corner or the
            // centre of one lies inside the other. So two thin bars that cross away from both
            // their centres report no overlap.
            return ((BoxCollider)x).Points().Any(p => y.Distance(p) <= 0) || ((BoxCollider)y).Points().Any(p => x.Distance(p) <= 0);
        }

        internal static Vector3 Closest(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 d = b - a;
            float dd = Vector3.Dot(d, d);
            return dd > 0 ? a + d * Mathf.Clamp(Vector3.Dot(p - a, d) / dd, 0, 1) : a;
        }

        static float SegmentDistance(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, r);
            if (a <= 1e-6f)
            {
                return Vector3.Distance(p1, Closest(p1, p2, q2));
            }
            if (e <= 1e-6f)
            {
                return Vector3.Distance(p2, Closest(p2, p1, q1));
            }
            float b = Vector3.Dot(d1, d2), c = Vector3.Dot(d1, r), denom = a * e - b * b;
            float s = denom > 1e-9f ? Mathf.Clamp((b * f - c * e) / denom, 0, 1) : 0;
            float t = (b * s + f) / e;
            if (t < 0 || t > 1)
            {
                t = Mathf.Clamp(t, 0, 1);
                s = Mathf.Clamp((b * t - c) / a, 0, 1);
            }
            return Vector3.Distance(p1 + d1 * s, p2 + d2 * t);
        }

        // A capsule along local axis `direction` (0 x, 1 y, 2 z) as a world segment and radius.
        internal bool Capsule(Vector3 center, float radius, float height, int direction, out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            float sx = Math.Abs(s.x), sy = Math.Abs(s.y), sz = Math.Abs(s.z);
            Vector3 axis = direction == 0 ? transform.right : direction == 2 ? transform.forward : transform.up;
            float along = direction == 0 ? sx : direction == 2 ? sz : sy;
            r = radius * (direction == 0 ? Math.Max(sy, sz) : direction == 2 ? Math.Max(sx, sy) : Math.Max(sx, sz));
            float half = Math.Max(0, height * along / 2 - r);
            a = c + axis * half;
            b = c - axis * half;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool Segment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public int direction { get; set; } = 1;

        internal override bool Segment(out Vector3 a, out Vector3 b, out float r)
        {
            return Capsule(center, radius, height, direction, out a, out b, out r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override bool Segment(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = Vector3.zero;
            r = 0;
            return false;
        }

        internal override float Distance(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p), h = size * 0.5f;
            var inside = new Vector3(Mathf.Clamp(l.x, center.x - h.x, center.x + h.x),
                Mathf.Clamp(l.y, center.y - h.y, center.y + h.y), Mathf.Clamp(l.z, center.z - h.z, center.z + h.z));
            return Vector3.Distance(p, transform.TransformPoint(inside));
        }

        // The eight corners and the centre in world space.
        internal Vector3[] Points()
        {
            Vector3 h = size * 0.5f;
            return Enumerable.Range(0, 9).Select(i => transform.TransformPoint(i == 8 ? center
                : center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z))).ToArray();
        }
    }
}

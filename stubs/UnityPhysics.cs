// Stand-in for the Unity engine: plain physics, colliders being axis-aligned boxes at their object's position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract void Box(out Vector2 centre, out Vector2 half);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        internal override void Box(out Vector2 centre, out Vector2 half) { centre = (Vector2)transform.position + offset; half = size / 2; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        internal Vector2 force;
        // Applied over one 0.02 s physics step, as a unit mass in Unity.
        public void AddForce(Vector2 force) => this.force += force;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var hits = RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        // Nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Engine.all)
            {
                if (!(c is BoxCollider b) || !b.enabled || !Engine.Alive(b) || (layerMask & (1 << b.gameObject.layer)) == 0) continue;
                // The box ignores the transform's scale and rotation here, unlike Unity, where a
                // BoxCollider scales and turns with its object.
                Vector3 centre = b.transform.position + b.center, half = b.size / 2;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { centre.x - half.x, centre.y - half.y, centre.z - half.z }, hi = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
                if (Slab(o, d, lo, hi, maxDistance, out float t))
                    hits.Add(new RaycastHit { collider = b, distance = t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Ray against an axis-aligned box: the entry distance within [0, max].
        internal static bool Slab(float[] o, float[] d, float[] lo, float[] hi, float max, out float t)
        {
            // Because tmin starts at 0, a ray that starts inside a box hits it at distance 0 here,
            // unlike Unity's Physics.Raycast, which does not report colliders that contain the
            // ray's origin.
            float tmin = 0, tmax = max;
            t = 0;
            for (int i = 0; i < o.Length; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Step = 0.02f;
        static HashSet<long> touching = new HashSet<long>();

        // A box of that size swept from origin along direction; the angle is ignored.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector2 dir = direction.normalized;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out Vector2 centre, out Vector2 half);
                half += size / 2;
                if (Physics.Slab(new[] { origin.x, origin.y }, new[] { dir.x, dir.y }, new[] { centre.x - half.x, centre.y - half.y },
                        new[] { centre.x + half.x, centre.y + half.y }, distance, out float t) && t < best.distance)
                    best = new RaycastHit2D { collider = c, distance = t };
            }
            return best.collider != null ? best : default;
        }

        static List<Collider2D> Live()
        {
            var r = new List<Collider2D>();
            foreach (var c in Engine.all) if (c is Collider2D k && k.enabled && Engine.Alive(k)) r.Add(k);
            return r;
        }

        // One frame: forces, gravity and velocity move the bodies, then new overlaps send OnTriggerEnter2D both ways.
        internal static void Simulate(float dt)
        {
            foreach (var c in Engine.all.ToArray())
            {
                if (!(c is Rigidbody2D rb) || !Engine.Alive(rb)) continue;
                rb.velocity += rb.force * Step;
                rb.force = Vector2.zero;
                rb.velocity.y += Gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var cols = Live();
            var now = new HashSet<long>();
            var enters = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    var ra = a.GetComponentInParent<Rigidbody2D>();
                    var rb = b.GetComponentInParent<Rigidbody2D>();
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
                    a.Box(out Vector2 ca, out Vector2 ha);
                    b.Box(out Vector2 cb, out Vector2 hb);
                    if (Math.Abs(ca.x - cb.x) > ha.x + hb.x || Math.Abs(ca.y - cb.y) > ha.y + hb.y) continue;
                    long key = (long)a.instanceId << 32 | (uint)b.instanceId;
                    now.Add(key);
                    if (!touching.Contains(key)) enters.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in enters)
                if (a && b)
                {
                    // Every overlap counts as a trigger here, and there is no isTrigger flag, no
                    // collision response, no OnCollisionEnter2D and no OnTriggerStay2D or
                    // OnTriggerExit2D. In Unity, only trigger colliders get OnTriggerEnter2D, and
                    // solid bodies push apart.
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b, false);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a, false);
                }
        }

        internal static void Clear() => touching.Clear();
    }
}

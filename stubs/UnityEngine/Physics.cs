// Stand-in for Unity's physics: colliders are world-space boxes around their size, the object's
// scale and rotation; a body that is not kinematic falls and stops where its move meets a solid
// collider; overlapping pairs get collision or trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger;
        public Vector3 center;
        internal virtual Vector3 Size => Vector3.one;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        internal bool Live => _enabled && !destroyed && gameObject.activeInHierarchy;
        /// <summary>
        /// Every collider, spheres and capsules included, is tested as the axis-aligned box that
        /// holds its scaled and rotated size. So overlaps, sweeps, OverlapSphere and Raycast can
        /// report contacts at corners where Unity's real shapes would not touch.
        /// </summary>
        internal (Vector3 min, Vector3 max) Box
        {
            get
            {
                Vector3 e = Vector3.Scale(Size, transform.lossyScale) / 2f;
                Quaternion q = transform.rotation;
                Vector3 x = q * new Vector3(e.x, 0, 0), y = q * new Vector3(0, e.y, 0), z = q * new Vector3(0, 0, e.z);
                Vector3 s = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
                Vector3 c = transform.TransformPoint(center);
                return (c - s, c + s);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Size => Vector3.one * radius * 2f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Size => new Vector3(radius * 2f, height, radius * 2f);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        /// <summary>
        /// Bodies are never turned by the physics step, so freezeRotation changes nothing here,
        /// whereas in Unity contacts can set a body spinning.
        /// </summary>
        public bool freezeRotation, isKinematic, useGravity = true;
        public void AddRelativeForce(Vector3 f) =>
            velocity += transform.rotation * f * Time.fixedDeltaTime / mass;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Host.SceneObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        static bool Overlap(Collider a, Collider b)
        {
            var (amin, amax) = a.Box; var (bmin, bmax) = b.Box;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        internal static void Step()
        {
            foreach (GameObject go in Host.SceneObjects())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody rb && !rb.isKinematic)
                    Move(rb);
            List<Collider> cs = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            foreach (var p in now) Send(p, pairs.Contains(p) ? "Stay" : "Enter");
            foreach (var p in pairs.Where(p => !now.Contains(p)).ToList()) Send(p, "Exit");
            pairs.Clear();
            pairs.UnionWith(now);
        }

        /// <summary>
        /// Gravity is fixed at Unity's default value and has no public setter, unlike Unity's
        /// Physics.gravity.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Moves a body by its velocity, under gravity; it stops where it meets a solid collider.</summary>
        static void Move(Rigidbody rb)
        {
            if (rb.useGravity) rb.velocity += gravity * Time.fixedDeltaTime;
            Vector3 d = rb.velocity * Time.fixedDeltaTime;
            List<Collider> solid = Colliders().Where(c => !c.isTrigger).ToList();
            float t = 1;
            foreach (Collider own in solid.Where(c => c.attachedRigidbody == rb))
                foreach (Collider other in solid.Where(c => c.attachedRigidbody != rb))
                    t = Mathf.Min(t, Sweep(own.Box, other.Box, d));
            rb.transform.position += d * t;
            // Any contact clears the whole velocity, so a body stops dead instead of sliding along
            // or bouncing off the surface as it can in Unity.
            if (t < 1) rb.velocity = Vector3.zero;
        }

        static float Axis(Vector3 v, int k) => k == 0 ? v.x : k == 1 ? v.y : v.z;

        /// <summary>The share of the move d that box a makes before it touches box b: 1 when it never
        /// does, or when it starts inside b (a body set down inside another gets out freely).</summary>
        static float Sweep((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, Vector3 d)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int k = 0; k < 3; k++)
            {
                float lo = Axis(b.min, k) - Axis(a.max, k), hi = Axis(b.max, k) - Axis(a.min, k), s = Axis(d, k);
                if (s == 0) { if (lo >= -1e-4f || hi <= 1e-4f) return 1; continue; }
                enter = System.Math.Max(enter, System.Math.Min(lo / s, hi / s));
                exit = System.Math.Min(exit, System.Math.Max(lo / s, hi / s));
            }
            return enter < exit && enter < 1 && exit > 0 && enter * d.magnitude > -1e-3f ? System.Math.Max(enter, 0) : 1;
        }

        static void Send((Collider a, Collider b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
            {
                if (!self || !other) continue;
                object arg = trigger ? other : new Collision { collider = other };
                foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.isActiveAndEnabled || phase == "Exit") Host.Call(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
            }
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c =>
            {
                var (min, max) = c.Box;
                Vector3 q = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(q, position) <= radius;
            }).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) =>
            Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            direction = direction.normalized;
            float best = maxDistance;
            // Trigger colliders are skipped and there is no layer mask, while Unity's raycasts hit
            // triggers by default.
            foreach (Collider c in Colliders().Where(c => !c.isTrigger))
            {
                var (min, max) = c.Box;
                // A ray that starts inside a box hits it at distance 0, whereas Unity reports no
                // hit for a collider the ray starts in.
                float t0 = 0, t1 = best;
                bool ok = true;
                for (int k = 0; k < 3 && ok; k++)
                {
                    float o = k == 0 ? origin.x : k == 1 ? origin.y : origin.z, d = k == 0 ? direction.x : k == 1 ? direction.y : direction.z;
                    float lo = k == 0 ? min.x : k == 1 ? min.y : min.z, hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
                    if (Mathf.Abs(d) < 1e-8f) { ok = o >= lo && o <= hi; continue; }
                    float a = (lo - o) / d, b = (hi - o) / d;
                    if (a > b) (a, b) = (b, a);
                    t0 = System.Math.Max(t0, a); t1 = System.Math.Min(t1, b);
                    ok = t0 <= t1;
                }
                if (ok && (hit.collider == null || t0 < best))
                {
                    best = t0;
                    hit = new RaycastHit { collider = c, distance = t0, point = origin + direction * t0 };
                }
            }
            return hit.collider != null;
        }
    }
}

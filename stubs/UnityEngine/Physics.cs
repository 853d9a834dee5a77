// Stand-in for Unity, not Unity: plain box physics (every collider an axis-aligned box), rigidbodies, raycasts and contact messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public static int NameToLayer(string layerName)
        {
            // An unknown name is appended and gets a new index, instead of the -1 Unity returns.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 Extents => Vector3.one * 0.5f;
        internal Vector3 Min => Center - Extents;
        internal Vector3 Max => Center + Extents;
        internal bool Live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center => transform.position + Vector3.Scale(transform.lossyScale, center);
        internal override Vector3 Extents
        {
            get { Vector3 e = Vector3.Scale(transform.lossyScale, size) * 0.5f; return new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z)); }
        }
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);
        /// <summary>
        /// This moves the transform by the full speed, vertical part included, with no gravity or
        /// collision, and always returns true. Unity's SimpleMove ignores the y speed, applies
        /// gravity and returns whether the controller is grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += speed * Time.deltaTime;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        internal Vector3 pending;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            pending += mode == ForceMode.Force ? force / mass * dt : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(), triggers = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Components<Collider>().Where(c => c.enabled).ToList();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) ignored.Add((collider1, collider2));
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        static bool Ignored(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));

        static bool Overlap(Collider a, Collider b, out Vector3 depth)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            depth = new Vector3(Mathf.Min(aMax.x, bMax.x) - Mathf.Max(aMin.x, bMin.x), Mathf.Min(aMax.y, bMax.y) - Mathf.Max(aMin.y, bMin.y), Mathf.Min(aMax.z, bMax.z) - Mathf.Max(aMin.z, bMin.z));
            return depth.x > 1e-5f && depth.y > 1e-5f && depth.z > 1e-5f;
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in Engine.Components<Rigidbody>())
            {
                Vector3 change = rb.pending;
                rb.pending = Vector3.zero;
                if (rb.isKinematic) continue;
                rb.velocity += change + (rb.useGravity ? gravity * dt : Vector3.zero);
                rb.transform.position += rb.velocity * dt;
                foreach (Collider mine in colliders.Where(c => c.gameObject == rb.gameObject && !c.isTrigger))
                    foreach (Collider other in colliders.Where(c => c.gameObject != rb.gameObject && !c.isTrigger && !Ignored(mine, c)))
                    {
                        if (!Overlap(mine, other, out Vector3 depth)) continue;
                        touching.Add((mine, other));
                        Vector3 away = mine.Center - other.Center;
                        Vector3 v = rb.velocity;
                        if (depth.y <= depth.x && depth.y <= depth.z) { float s = away.y >= 0 ? 1 : -1; rb.transform.position += new Vector3(0, s * depth.y, 0); if (v.y * s < 0) v.y = 0; }
                        else if (depth.x <= depth.z) { float s = away.x >= 0 ? 1 : -1; rb.transform.position += new Vector3(s * depth.x, 0, 0); if (v.x * s < 0) v.x = 0; }
                        else { float s = away.z >= 0 ? 1 : -1; rb.transform.position += new Vector3(0, 0, s * depth.z); if (v.z * s < 0) v.z = 0; }
                        rb.velocity = v;
                    }
            }
            // Only OnCollisionEnter is sent here, and pairs that stay in contact or separate get
            // no OnCollisionStay or OnCollisionExit, unlike Unity.
            foreach (var (mine, other) in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                Engine.SendAll(mine.gameObject, "OnCollisionEnter", new Collision { collider = other });
                Engine.SendAll(other.gameObject, "OnCollisionEnter", new Collision { collider = mine });
            }
            contacts = touching;

            var inside = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (Body(a) || Body(b)) && Overlap(a, b, out _)) inside.Add((a, b));
                }
            foreach (var (a, b) in inside)
            {
                string message = triggers.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Engine.SendAll(a.gameObject, message, b);
                Engine.SendAll(b.gameObject, message, a);
            }
            foreach (var (a, b) in triggers.Where(p => !inside.Contains(p) && p.Item1.Live && p.Item2.Live))
            {
                Engine.SendAll(a.gameObject, "OnTriggerExit", b);
                Engine.SendAll(b.gameObject, "OnTriggerExit", a);
            }
            triggers = inside;
        }

        static bool Body(Collider c) => c.attachedRigidbody != null || c is CharacterController;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, queryTriggerInteraction);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            Vector3 o = ray.origin, d = ray.direction;
            if (d == Vector3.zero) return false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                if ((layerMask >> c.gameObject.layer & 1) == 0 || c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                Vector3 min = c.Min, max = c.Max;
                if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z) continue;
                float near = 0, far = maxDistance;
                if (!Slab(o.x, d.x, min.x, max.x, ref near, ref far) || !Slab(o.y, d.y, min.y, max.y, ref near, ref far) || !Slab(o.z, d.z, min.z, max.z, ref near, ref far) || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, point = o + d * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }
}

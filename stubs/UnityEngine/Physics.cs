// Stand-in for Unity's physics: Rigidbody moved by velocity and gravity, box and sphere colliders
// as world-axis boxes, trigger and collision messages on overlap, and raycasts. No bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>
        /// Velocity changes at once here; Unity applies added forces in its next physics step, so
        /// velocity read straight after the call is unchanged there.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity += Change(force, mode);
        }

        /// <summary>
        /// Torque is divided by mass through Change here, not by an inertia tensor as in Unity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic || freezeRotation) return;
            angularVelocity += Change(torque, mode);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * Time.fixedDeltaTime / mass;
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

    }

    public class Collider : Component
    {
        public bool isTrigger;
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal virtual Vector3 HalfSize { get { return Vector3.one * 0.5f; } }
        internal virtual Vector3 Center { get { return Vector3.zero; } }

        /// <summary>
        /// Rotation is ignored, whereas Unity's bounds enclose the rotated shape, and a sphere is
        /// scaled per axis, whereas Unity scales its radius by the largest axis: radius 0.5 at
        /// scale (2, 1, 1) gives size (2, 1, 1) here but (2, 2, 2) in Unity.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 h = Vector3.Scale(HalfSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.position + Vector3.Scale(Center, s), h * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override Vector3 HalfSize { get { return size * 0.5f; } }
        internal override Vector3 Center { get { return center; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override Vector3 HalfSize { get { return Vector3.one * radius; } }
        internal override Vector3 Center { get { return center; } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }

        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        /// <summary>Slab test: distance along the ray to the box, or false.</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = 0f, tmax = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = min[i], hi = max[i];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Transform transform { get { return collider.transform; } }
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.AllComponents().OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        internal static void Step(float dt)
        {
            foreach (var rb in Engine.AllComponents().OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToList())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
                if (!rb.freezeRotation && rb.angularVelocity.sqrMagnitude > 0)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * Mathf.Rad2Deg * dt, rb.angularVelocity) * rb.transform.rotation;
            }
            var cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (a.isTrigger || b.isTrigger)
                {
                    Message(a, "OnTriggerEnter", b);
                    Message(b, "OnTriggerEnter", a);
                }
                else
                {
                    Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
                    Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
                    // Sent even if both bodies are kinematic, or one is kinematic and the other
                    // static; Unity sends collision messages only when a non-kinematic body takes
                    // part.
                    Message(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = vb - va });
                    Message(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = va - vb });
                }
            }
            // Only triggers get an exit here, and no Stay messages exist; Unity also sends
            // OnCollisionExit and the Stay messages.
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (a && b && (a.isTrigger || b.isTrigger))
                {
                    Message(a, "OnTriggerExit", b);
                    Message(b, "OnTriggerExit", a);
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Message(Collider target, string method, object arg)
        {
            if (!target) return;
            Engine.Send(target.gameObject, method, arg);
            var rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != target.gameObject) Engine.Send(rb.gameObject, method, arg);
        }

        /// <summary>
        /// These pass ~0, every layer; Unity's default mask leaves out layer 2, Ignore Raycast.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue, ~0); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, ~0); }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (var c in Colliders())
            {
                // As in Unity, a ray that starts inside a collider does not hit it.
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.bounds.Contains(ray.origin)) continue;
                if (c.bounds.IntersectRay(ray, out float d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return hit.collider != null;
        }

    }
}

// Stand-in for the Unity 4 engine (UnityEngine.dll): plain physics. Colliders are world-axis boxes;
// overlapping pairs get trigger or collision messages once on entering; a non-kinematic Rigidbody
// falls, takes forces and is pushed out of solid colliders; rays hit the nearest collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public Vector3 size { get { return extents * 2; } }

        internal bool Overlaps(Bounds o, float skin)
        {
            Vector3 d = center - o.center, e = extents + o.extents;
            return Math.Abs(d.x) < e.x + skin && Math.Abs(d.y) < e.y + skin && Math.Abs(d.z) < e.z + skin;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>Box in local space: centre and size before the transform.</summary>
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 e = Vector3.Scale(LocalSize * 0.5f, t.lossyScale);
                Quaternion r = t.rotation;
                Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                Bounds b = new Bounds(t.TransformPoint(LocalCenter), Vector3.zero);
                b.extents = ext;
                return b;
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r) return r;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// The sphere is treated as the cube around it, so overlaps and rays register at that
        /// cube's corners. Unity tests the real sphere.
        /// </summary>
        internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2;
        /// <summary>The axis of the height: 0 x, 1 y, 2 z.</summary>
        public int direction = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// The capsule is treated as a box of its full length and diameter. Unity tests the rounded
        /// shape.
        /// </summary>
        internal override Vector3 LocalSize
        {
            get
            {
                float d = radius * 2, h = Math.Max(height, d);
                return direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
            }
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        Vector3 force;

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }

        public void AddForce(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f / mass; break;
                case ForceMode.Acceleration: force += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) { force = Vector3.zero; return; }
            if (useGravity) velocity += Physics.gravity * dt;
            velocity += force * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int IgnoreRaycastLayer = 2;

        /// <summary>Pairs of colliders touching since an earlier step.</summary>
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        const float skin = 0.01f;

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); touching.Clear(); }

        static List<Collider> Colliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Engine.Live)
                foreach (Component c in go.components)
                    if (c is Collider && ((Collider)c).enabled && !c._destroyed) all.Add((Collider)c);
            return all;
        }

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.Live)
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb) rb.Integrate(dt);
            }
            List<Collider> all = Colliders();
            foreach (Collider c in all)
            {
                Rigidbody rb = c.attachedRigidbody;
                if (c.isTrigger || !rb || rb.isKinematic) continue;
                foreach (Collider o in all)
                    if (!o.isTrigger && o.attachedRigidbody != rb && c.bounds.Overlaps(o.bounds, 0)) PushOut(c, o, rb);
            }
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((!ra && !rb) || (ra && ra == rb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !((ra && !ra.isKinematic) || (rb && !rb.isKinematic))) continue;
                    if (!a.bounds.Overlaps(b.bounds, skin)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    // A pair that stays in contact gets no further message, and a pair that
                    // separates gets no exit message. Unity also sends OnTriggerStay/OnTriggerExit
                    // and OnCollisionStay/OnCollisionExit.
                    if (touching.Contains(pair)) continue;
                    messages.Add(() => Notify(a, b, trigger));
                    messages.Add(() => Notify(b, a, trigger));
                }
            touching = now;
            foreach (Action m in messages) m();
        }

        static void Notify(Collider self, Collider other, bool trigger)
        {
            if (self._destroyed || other._destroyed || !self.gameObject.activeInHierarchy) return;
            object arg = other;
            if (!trigger) { Collision c = new Collision(); c.collider = other; arg = c; }
            string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
            Engine.Send(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb && rb.gameObject != self.gameObject) Engine.Send(rb.gameObject, message, arg);
        }

        static void PushOut(Collider c, Collider o, Rigidbody rb)
        {
            Bounds a = c.bounds, b = o.bounds;
            Vector3 d = a.center - b.center, e = a.extents + b.extents;
            float px = e.x - Math.Abs(d.x), py = e.y - Math.Abs(d.y), pz = e.z - Math.Abs(d.z);
            Vector3 move;
            if (py <= px && py <= pz) { move = new Vector3(0, d.y >= 0 ? py : -py, 0); rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z); }
            else if (px <= pz) { move = new Vector3(d.x >= 0 ? px : -px, 0, 0); rb.velocity = new Vector3(0, rb.velocity.y, rb.velocity.z); }
            else { move = new Vector3(0, 0, d.z >= 0 ? pz : -pz); rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, 0); }
            rb.transform.position += move;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Raycast(new Ray(origin, direction), out hit);
        }

        /// <summary>The nearest collider along the ray, but for those on the Ignore Raycast layer (2).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                float t;
                if (c.gameObject.layer == IgnoreRaycastLayer) continue;
                if (Slab(ray, c.bounds, out t) && t < best)
                {
                    best = t;
                    hit.collider = c;
                    hit.distance = t;
                    hit.point = ray.GetPoint(t);
                }
            }
            return hit.collider != null;
        }

        /// <summary>Distance along the ray to the box; false when it misses or starts inside.</summary>
        static bool Slab(Ray r, Bounds b, out float t)
        {
            float tmin = float.MinValue, tmax = float.MaxValue;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            t = tmin;
            return tmax >= tmin && tmin >= 0;
        }
    }
}

// Stand-in for the Unity engine: Physics.Raycast against Box/Sphere colliders, trigger enter/exit messages,
// Rigidbody that keeps the velocities code sets (no gravity), Ray and RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1 }
    public enum ForceMode { Acceleration = 5 }

    public struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = maxDistance; bool found = false;
            foreach (Collider c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Intersect(ray, out float d) && d <= best)
                {
                    best = d; found = true;
                    hitInfo = new RaycastHit { collider = c, distance = d };
                }
            }
            return found;
        }

        static List<Collider> ActiveColliders()
        {
            var l = new List<Collider>();
            foreach (GameObject go in EngineLoop.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components) if (c is Collider col && col.enabled && !col.m_Destroyed) l.Add(col);
            return l;
        }

        static HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();
        internal static void ResetTriggers() => s_Overlaps.Clear();

        /// <summary>OnTriggerEnter/Exit when a pair with at least one trigger starts/stops overlapping.</summary>
        internal static void StepTriggers()
        {
            List<Collider> all = ActiveColliders();
            var centers = new Vector3[all.Count]; var radii = new float[all.Count];
            for (int i = 0; i < all.Count; i++) all[i].Bounds(out centers[i], out radii[i]);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Here any pair that includes a trigger can get messages, even when neither
                    // collider has a Rigidbody. Unity sends trigger messages only when at least
                    // one of the two has a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if ((centers[i] - centers[j]).magnitude > radii[i] + radii[j]) continue;
                    if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ReferenceEquals(ra, rb)) continue;
                    // Collider.Overlap casts whichever member is not a sphere to SphereCollider.
                    // So two box colliders, one marked as trigger, throw InvalidCastException once
                    // their bounds meet, while Unity tests triggers of any shape.
                    if (Collider.Overlap(a, b)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            foreach (var p in now) if (!s_Overlaps.Contains(p)) { Send(p.Item1, p.Item2, "OnTriggerEnter"); Send(p.Item2, p.Item1, "OnTriggerEnter"); }
            foreach (var p in s_Overlaps)
                if (!now.Contains(p) && Object.Alive(p.Item1) && Object.Alive(p.Item2)) { Send(p.Item1, p.Item2, "OnTriggerExit"); Send(p.Item2, p.Item1, "OnTriggerExit"); }
            s_Overlaps = now;
        }
        static void Send(Collider self, Collider other, string msg)
        {
            if (!Object.Alive(self)) return;
            GameObject go = self.gameObject;
            EngineLoop.SendMessage(go, msg, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) EngineLoop.SendMessage(rb.gameObject, msg, other);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal override bool IsOn => enabled;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.gameObject.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
        }
        internal abstract bool Intersect(Ray ray, out float distance);
        internal abstract Vector3 Closest(Vector3 p);
        internal abstract void Bounds(out Vector3 center, out float radius);

        /// <summary>The only triggers are spheres, so one of a pair is always a sphere.</summary>
        internal static bool Overlap(Collider a, Collider b) => a is SphereCollider sa ? sa.SphereHits(b) : ((SphereCollider)b).SphereHits(a);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal bool SphereHits(Collider other)
        {
            Vector3 c = WorldCenter; float r = WorldRadius;
            if (other is SphereCollider s) return (s.WorldCenter - c).magnitude <= r + s.WorldRadius;
            return (other.Closest(c) - c).magnitude <= r;
        }
        internal override void Bounds(out Vector3 c, out float r) { c = WorldCenter; r = WorldRadius; }
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = WorldCenter, d = p - c; float r = WorldRadius;
            return d.magnitude <= r ? p : c + d.normalized * r;
        }
        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 c = WorldCenter, oc = ray.origin - c; float r = WorldRadius;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0f;
            if (disc < 0f) return false;
            float s = (float)Math.Sqrt(disc), t = -b - s;
            // When the ray starts inside the sphere, the near root is negative, so the far root is
            // taken and the ray hits at its exit point. Unity's Physics.Raycast does not detect a
            // collider that contains the ray origin.
            if (t < 0f) t = -b + s;
            if (t < 0f) return false;
            distance = t;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        Vector3 Half => Vector3.Scale(size * 0.5f, transform.lossyScale);
        Vector3 ToLocal(Vector3 w) => Quaternion.Inverse(transform.rotation) * (w - transform.TransformPoint(center));
        Vector3 ToWorld(Vector3 l) => transform.TransformPoint(center) + transform.rotation * l;

        internal override void Bounds(out Vector3 c, out float r) { c = transform.TransformPoint(center); r = Half.magnitude; }
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 l = ToLocal(p), h = Half;
            h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            return ToWorld(new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z)));
        }
        internal override bool Intersect(Ray ray, out float distance)
        {
            Vector3 o = ToLocal(ray.origin), d = Quaternion.Inverse(transform.rotation) * ray.direction, h = Half;
            // Because tmin starts at 0, a ray whose origin lies inside the box hits it at distance
            // 0. Unity's Physics.Raycast skips colliders that contain the origin.
            float tmin = 0f, tmax = float.MaxValue;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = Math.Abs(i == 0 ? h.x : i == 1 ? h.y : h.z);
                if (Math.Abs(di) < 1e-8f) { if (oi < -hi || oi > hi) return false; continue; }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            distance = tmin;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float maxAngularVelocity = 7f;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>An acceleration (the one mode used) over this frame, in world space, capped at maxAngularVelocity.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity += transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        /// <summary>Moves the body plainly by the velocities code set; no gravity, no collisions.</summary>
        internal override void EngineUpdate(float dt)
        {
            if (isKinematic || dt <= 0f) return;
            if (velocity.sqrMagnitude > 0f) transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
        }
    }
}

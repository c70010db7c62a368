// Stand-in for Unity's physics: colliders as world spheres and axis-aligned boxes (no rotation),
// raycasts, overlap tests, trigger and collision messages; no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // The world shape: a sphere (center, radius) or a box (center, half extents).
        internal virtual void GetShape(out bool sphere, out Vector3 center, out Vector3 half, out float radius)
        {
            sphere = false;
            center = transform.position;
            half = Vector3.zero;
            radius = 0f;
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal static Vector3 AbsScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }

        // An upright capsule as a box.
        internal void CapsuleShape(Vector3 localCenter, float r, float h, out Vector3 center, out Vector3 half)
        {
            Vector3 s = AbsScale(transform);
            float radial = r * Math.Max(s.x, s.z);
            center = transform.TransformPoint(localCenter);
            half = new Vector3(radial, Math.Max(h * 0.5f * s.y, radial), radial);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override void GetShape(out bool sphere, out Vector3 worldCenter, out Vector3 half, out float worldRadius)
        {
            Vector3 s = AbsScale(transform);
            sphere = true;
            worldCenter = transform.TransformPoint(center);
            half = Vector3.zero;
            worldRadius = radius * Math.Max(s.x, Math.Max(s.y, s.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void GetShape(out bool sphere, out Vector3 worldCenter, out Vector3 half, out float worldRadius)
        {
            sphere = false;
            worldCenter = transform.TransformPoint(center);
            half = Transform.Multiply(size, AbsScale(transform)) * 0.5f;
            worldRadius = 0f;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override void GetShape(out bool sphere, out Vector3 worldCenter, out Vector3 half, out float worldRadius)
        {
            sphere = false;
            worldRadius = 0f;
            CapsuleShape(center, radius, height, out worldCenter, out half);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override void GetShape(out bool sphere, out Vector3 worldCenter, out Vector3 half, out float worldRadius)
        {
            sphere = false;
            worldRadius = 0f;
            CapsuleShape(center, radius, height, out worldCenter, out half);
        }
    }

    public class Rigidbody : Component
    {
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal float m_Distance;

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Vector3 point
        {
            get { return m_Point; }
        }

        public float distance
        {
            get { return m_Distance; }
        }
    }

    public class Collision
    {
        private readonly Collider m_Collider;

        internal Collision(Collider other)
        {
            m_Collider = other;
        }

        public GameObject gameObject
        {
            get { return m_Collider.gameObject; }
        }
    }

    public static class Physics
    {
        private const int IgnoreRaycastLayer = 2;
        private static readonly bool[,] s_IgnoreLayers = new bool[32, 32];
        // Pairs that touched at the last step: true for trigger pairs.
        private static Dictionary<long, bool> s_Touching = new Dictionary<long, bool>();
        private static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_PairColliders = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            s_IgnoreLayers[layer1, layer2] = true;
            s_IgnoreLayers[layer2, layer1] = true;
        }

        // Enabled colliders on active live objects.
        private static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.s_Live)
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    Collider col = c as Collider;
                    if (col != null && col.enabled && !col.m_Destroyed)
                    {
                        list.Add(col);
                    }
                }
            }
            return list;
        }

        // The nearest collider the ray enters within maxDistance (triggers too; not the one it starts in,
        // nor the "Ignore Raycast" layer).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in ActiveColliders())
            {
                if (c.gameObject.layer == IgnoreRaycastLayer)
                {
                    continue;
                }
                float t;
                if (RayHits(c, origin, d, out t) && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo.m_Collider = c;
                    hitInfo.m_Distance = t;
                    hitInfo.m_Point = origin + d * t;
                }
            }
            return hitInfo.m_Collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in ActiveColliders())
            {
                bool sphere;
                Vector3 center, half;
                float r;
                c.GetShape(out sphere, out center, out half, out r);
                if (sphere ? SphereSphere(position, radius, center, r) : SphereBox(position, radius, center, half))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        private static bool RayHits(Collider c, Vector3 o, Vector3 d, out float t)
        {
            bool sphere;
            Vector3 center, half;
            float r;
            c.GetShape(out sphere, out center, out half, out r);
            t = 0f;
            if (sphere)
            {
                Vector3 m = o - center;
                float b = Vector3.Dot(m, d);
                float k = Vector3.Dot(m, m) - r * r;
                float disc = b * b - k;
                if (k <= 0f || disc < 0f)
                {
                    return false;
                }
                t = -b - (float)Math.Sqrt(disc);
                return t >= 0f;
            }
            Vector3 min = center - half;
            Vector3 max = center + half;
            if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z)
            {
                return false;
            }
            float near = 0f;
            float far = float.PositiveInfinity;
            if (!Slab(o.x, d.x, min.x, max.x, ref near, ref far) || !Slab(o.y, d.y, min.y, max.y, ref near, ref far) || !Slab(o.z, d.z, min.z, max.z, ref near, ref far))
            {
                return false;
            }
            t = near;
            return true;
        }

        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d;
            float t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        private static bool SphereSphere(Vector3 a, float ra, Vector3 b, float rb)
        {
            return Vector3.Dot(a - b, a - b) <= (ra + rb) * (ra + rb);
        }

        private static bool SphereBox(Vector3 c, float r, Vector3 center, Vector3 half)
        {
            float dx = Math.Max(Math.Abs(c.x - center.x) - half.x, 0f);
            float dy = Math.Max(Math.Abs(c.y - center.y) - half.y, 0f);
            float dz = Math.Max(Math.Abs(c.z - center.z) - half.z, 0f);
            return dx * dx + dy * dy + dz * dz <= r * r;
        }

        // A collider's world shape and owners, taken once per step.
        private struct Body
        {
            public Collider Collider;
            public Rigidbody Rigidbody;
            public bool Sphere;
            public Vector3 Center;
            public Vector3 Half;
            public float Radius;
        }

        private static bool Overlap(Body a, Body b)
        {
            if (a.Sphere && b.Sphere)
            {
                return SphereSphere(a.Center, a.Radius, b.Center, b.Radius);
            }
            if (a.Sphere)
            {
                return SphereBox(a.Center, a.Radius, b.Center, b.Half);
            }
            if (b.Sphere)
            {
                return SphereBox(b.Center, b.Radius, a.Center, a.Half);
            }
            return Math.Abs(a.Center.x - b.Center.x) <= a.Half.x + b.Half.x
                && Math.Abs(a.Center.y - b.Center.y) <= a.Half.y + b.Half.y
                && Math.Abs(a.Center.z - b.Center.z) <= a.Half.z + b.Half.z;
        }

        // Once a frame after FixedUpdate: OnTriggerEnter/OnTriggerExit for pairs where one is a trigger,
        // OnCollisionEnter for solid pairs where one has a Rigidbody. A pair that stops being checked
        // (disabled, inactive, destroyed) is dropped without a message, as in Unity.
        internal static void Step()
        {
            List<Collider> colliders = ActiveColliders();
            HashSet<Collider> present = new HashSet<Collider>(colliders);
            Body[] bodies = new Body[colliders.Count];
            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].Collider = colliders[i];
                bodies[i].Rigidbody = colliders[i].attachedRigidbody;
                colliders[i].GetShape(out bodies[i].Sphere, out bodies[i].Center, out bodies[i].Half, out bodies[i].Radius);
            }
            Dictionary<long, bool> touching = new Dictionary<long, bool>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < bodies.Length; i++)
            {
                Collider a = bodies[i].Collider;
                for (int j = i + 1; j < bodies.Length; j++)
                {
                    Collider b = bodies[j].Collider;
                    if (a.m_GameObject == b.m_GameObject || s_IgnoreLayers[a.m_GameObject.layer, b.m_GameObject.layer])
                    {
                        continue;
                    }
                    Rigidbody bodyA = bodies[i].Rigidbody;
                    Rigidbody bodyB = bodies[j].Rigidbody;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if ((bodyA != null && bodyA == bodyB) || (!trigger && bodyA == null && bodyB == null) || !Overlap(bodies[i], bodies[j]))
                    {
                        continue;
                    }
                    long key = a.m_InstanceID < b.m_InstanceID ? ((long)a.m_InstanceID << 32) | (uint)b.m_InstanceID : ((long)b.m_InstanceID << 32) | (uint)a.m_InstanceID;
                    touching[key] = trigger;
                    s_PairColliders[key] = new KeyValuePair<Collider, Collider>(a, b);
                    if (!s_Touching.ContainsKey(key))
                    {
                        entered.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
            foreach (KeyValuePair<long, bool> old in s_Touching)
            {
                if (!touching.ContainsKey(old.Key))
                {
                    KeyValuePair<Collider, Collider> pair = s_PairColliders[old.Key];
                    s_PairColliders.Remove(old.Key);
                    if (old.Value && present.Contains(pair.Key) && present.Contains(pair.Value))
                    {
                        exited.Add(pair);
                    }
                }
            }
            s_Touching = touching;
            foreach (KeyValuePair<Collider, Collider> pair in entered)
            {
                if (pair.Key.isTrigger || pair.Value.isTrigger)
                {
                    Deliver(pair.Key, "OnTriggerEnter", pair.Value);
                    Deliver(pair.Value, "OnTriggerEnter", pair.Key);
                }
                else
                {
                    Deliver(pair.Key, "OnCollisionEnter", new Collision(pair.Value));
                    Deliver(pair.Value, "OnCollisionEnter", new Collision(pair.Key));
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in exited)
            {
                Deliver(pair.Key, "OnTriggerExit", pair.Value);
                Deliver(pair.Value, "OnTriggerExit", pair.Key);
            }
        }

        // To the scripts on the collider's object and on its Rigidbody's object (disabled scripts too).
        private static void Deliver(Collider to, string message, object arg)
        {
            if (!to || !to.gameObject.activeInHierarchy)
            {
                return;
            }
            Engine.SendMessage(to.gameObject, message, arg, true, false);
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject)
            {
                Engine.SendMessage(body.gameObject, message, arg, true, false);
            }
        }

        internal static void Clear()
        {
            s_Touching = new Dictionary<long, bool>();
            s_PairColliders.Clear();
        }
    }
}

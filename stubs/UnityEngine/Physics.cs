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

        // The world shape.
        internal virtual Shape WorldShape()
        {
            return new Shape { Center = transform.position };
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
        internal Shape CapsuleShape(Vector3 localCenter, float r, float h)
        {
            Vector3 s = AbsScale(transform);
            float radial = r * Math.Max(s.x, s.z);
            // The box reaches into the corners that a rounded capsule leaves empty. There is no
            // direction setting, so the long axis is always y, whereas Unity lets it be x, y or z.
            return new Shape { Center = transform.TransformPoint(localCenter), Half = new Vector3(radial, Math.Max(h * 0.5f * s.y, radial), radial) };
        }
    }

    // A collider's world shape: a sphere (center, radius) or an axis-aligned box (center, half extents).
    internal struct Shape
    {
        public bool Sphere;
        public Vector3 Center;
        public Vector3 Half;
        public float Radius;

        public static Shape Ball(Vector3 center, float radius)
        {
            return new Shape { Sphere = true, Center = center, Radius = radius };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = AbsScale(transform);
            return Shape.Ball(transform.TransformPoint(center), radius * Math.Max(s.x, Math.Max(s.y, s.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Shape WorldShape()
        {
            // Rotation is ignored here: a turned box keeps its unturned extents, where Unity uses
            // an oriented box.
            return new Shape { Center = transform.TransformPoint(center), Half = Transform.Multiply(size, AbsScale(transform)) * 0.5f };
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Shape WorldShape()
        {
            return CapsuleShape(center, radius, height);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Shape WorldShape()
        {
            return CapsuleShape(center, radius, height);
        }
    }

    /// <summary>
    /// Here it only marks a body: nothing falls or is pushed, since there is no gravity, velocity
    /// or mass as in Unity.
    /// </summary>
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

    /// <summary>
    /// Carries only the other collider's object; Unity's contact points, impulse and relative
    /// velocity are absent.
    /// </summary>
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
        // Pairs that touched at the last step, by the pair's instance ids.
        private static Dictionary<long, Contact> s_Touching = new Dictionary<long, Contact>();

        // Two colliders that touch; Trigger when one of them is a trigger.
        private struct Contact
        {
            public Collider A;
            public Collider B;
            public bool Trigger;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            s_IgnoreLayers[layer1, layer2] = true;
            s_IgnoreLayers[layer2, layer1] = true;
        }

        // Enabled colliders on active live objects.
        private static List<Collider> ActiveColliders()
        {
            return Engine.ActiveComponents<Collider>(c => c.enabled);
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
                if (RayHits(c.WorldShape(), origin, d, out t) && t <= maxDistance && t < best)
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
            Shape ball = Shape.Ball(position, radius);
            return ActiveColliders().FindAll(c => Overlap(ball, c.WorldShape())).ToArray();
        }

        private static bool RayHits(Shape shape, Vector3 o, Vector3 d, out float t)
        {
            t = 0f;
            if (shape.Sphere)
            {
                Vector3 m = o - shape.Center;
                float b = Vector3.Dot(m, d);
                float k = Vector3.Dot(m, m) - shape.Radius * shape.Radius;
                float disc = b * b - k;
                if (k <= 0f || disc < 0f)
                {
                    return false;
                }
                t = -b - (float)Math.Sqrt(disc);
                return t >= 0f;
            }
            Vector3 min = shape.Center - shape.Half;
            Vector3 max = shape.Center + shape.Half;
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

        private static bool SphereBox(Vector3 c, float r, Vector3 center, Vector3 half)
        {
            float dx = Math.Max(Math.Abs(c.x - center.x) - half.x, 0f);
            float dy = Math.Max(Math.Abs(c.y - center.y) - half.y, 0f);
            float dz = Math.Max(Math.Abs(c.z - center.z) - half.z, 0f);
            return dx * dx + dy * dy + dz * dz <= r * r;
        }

        private static bool Overlap(Shape a, Shape b)
        {
            if (a.Sphere && b.Sphere)
            {
                return Vector3.Dot(a.Center - b.Center, a.Center - b.Center) <= (a.Radius + b.Radius) * (a.Radius + b.Radius);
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
            Shape[] shapes = new Shape[colliders.Count];
            Rigidbody[] bodies = new Rigidbody[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                shapes[i] = colliders[i].WorldShape();
                bodies[i] = colliders[i].attachedRigidbody;
            }
            Dictionary<long, Contact> touching = new Dictionary<long, Contact>();
            List<Contact> entered = new List<Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    if (a.m_GameObject == b.m_GameObject || s_IgnoreLayers[a.m_GameObject.layer, b.m_GameObject.layer])
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A trigger pair passes here even when neither side has a Rigidbody, so two
                    // static colliders still get trigger messages. Unity sends trigger messages
                    // only when one of the pair has a Rigidbody.
                    if ((bodies[i] != null && bodies[i] == bodies[j]) || (!trigger && bodies[i] == null && bodies[j] == null) || !Overlap(shapes[i], shapes[j]))
                    {
                        continue;
                    }
                    long key = a.m_InstanceID < b.m_InstanceID ? ((long)a.m_InstanceID << 32) | (uint)b.m_InstanceID : ((long)b.m_InstanceID << 32) | (uint)a.m_InstanceID;
                    Contact contact = new Contact { A = a, B = b, Trigger = trigger };
                    touching[key] = contact;
                    if (!s_Touching.ContainsKey(key))
                    {
                        entered.Add(contact);
                    }
                }
            }
            HashSet<Collider> present = new HashSet<Collider>(colliders);
            List<Contact> exited = new List<Contact>();
            foreach (KeyValuePair<long, Contact> old in s_Touching)
            {
                if (!touching.ContainsKey(old.Key) && old.Value.Trigger && present.Contains(old.Value.A) && present.Contains(old.Value.B))
                {
                    exited.Add(old.Value);
                }
            }
            s_Touching = touching;
            foreach (Contact contact in entered)
            {
                if (contact.Trigger)
                {
                    Deliver(contact.A, "OnTriggerEnter", contact.B);
                    Deliver(contact.B, "OnTriggerEnter", contact.A);
                }
                else
                {
                    Deliver(contact.A, "OnCollisionEnter", new Collision(contact.B));
                    Deliver(contact.B, "OnCollisionEnter", new Collision(contact.A));
                }
            }
            // Only OnTriggerExit is sent. Solid pairs never get OnCollisionExit, and no pair gets
            // OnTriggerStay or OnCollisionStay, all of which Unity sends.
            foreach (Contact contact in exited)
            {
                Deliver(contact.A, "OnTriggerExit", contact.B);
                Deliver(contact.B, "OnTriggerExit", contact.A);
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
            s_Touching = new Dictionary<long, Contact>();
        }
    }
}

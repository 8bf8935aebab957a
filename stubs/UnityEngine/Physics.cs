// Stand-in for Unity's 2D physics: no gravity, axis-aligned box and circle colliders scaled with their object,
// trigger and collision contacts, bounces off kinematic or static colliders, and RaycastAll.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool freezeRotation;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 center { get { return (Vector2)transform.position + Scaled(offset); } }

        internal Vector2 Scaled(Vector2 v)
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(v.x * Math.Abs(s.x), v.y * Math.Abs(s.y));
        }

        /// <summary>Half the extent on each axis: the bounds used to sort and to test boxes.</summary>
        internal virtual Vector2 halfSize { get { return Vector2.zero; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 halfSize { get { return Scaled(size) / 2; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 halfSize { get { return new Vector2(worldRadius, worldRadius); } }
    }

    /// <summary>
    /// Only gameObject is filled in; Unity's Collision2D also reports contacts, the colliders and
    /// the relative velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Only point, distance and collider are set here; Unity's RaycastHit2D also carries the hit
    /// normal.
    /// </summary>
    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { s_Contacts.Clear(); }

        /// <summary>Moves every body by its velocity and spin, then starts the contacts that began.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
                if (!rb.freezeRotation && rb.angularVelocity != 0)
                {
                    Vector3 e = rb.transform.eulerAngles;
                    rb.transform.eulerAngles = new Vector3(e.x, e.y, e.z + rb.angularVelocity * dt);
                }
            }
            var colliders = LiveColliders().Select(c => (collider: c, minX: c.center.x - c.halfSize.x)).OrderBy(p => p.minX).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> began = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider2D a = colliders[i].collider;
                float maxX = a.center.x + a.halfSize.x;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D b = colliders[j].collider;
                    if (colliders[j].minX >= maxX) break;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (!Overlap(a, b, out _, out _)) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!s_Contacts.Contains(key)) began.Add(key);
                }
            }
            s_Contacts = now;
            // Only enter messages are sent. Unity also sends stay and exit messages such as
            // OnTriggerExit2D and OnCollisionExit2D, which never arrive here.
            foreach (var (a, b) in began) Begin(a, b);
        }

        private static void Begin(Collider2D a, Collider2D b)
        {
            if (a.m_Destroyed || b.m_Destroyed) return;
            if (a.isTrigger || b.isTrigger)
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
                return;
            }
            Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            bool aMoves = ra != null && !ra.isKinematic, bMoves = rb != null && !rb.isKinematic;
            // When both bodies are dynamic, the pair gets neither a response nor
            // OnCollisionEnter2D, whereas Unity collides them and sends the message to both.
            if (aMoves == bMoves) return;
            Collider2D mover = aMoves ? a : b, other = aMoves ? b : a;
            Rigidbody2D body = aMoves ? ra : rb;
            if (Overlap(mover, other, out Vector2 normal, out float depth))
            {
                float into = Vector2.Dot(body.velocity, normal);
                // The velocity into the surface is reversed in full, as if perfectly bouncy.
                // Unity's default material has zero bounciness and would stop that motion instead.
                if (into < 0) body.velocity = body.velocity - normal * (2 * into);
                body.transform.position = body.transform.position + (Vector3)(normal * depth);
            }
            Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
        }

        private static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour) Engine.Call(c, message, arg);
            }
        }

        private static List<Collider2D> LiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c.enabled) list.Add(c);
            }
            return list;
        }

        /// <summary>Whether the two overlap by more than a hair; normal points from b toward a, depth is how far
        /// a must move along it to leave b.</summary>
        private static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            normal = Vector2.zero; depth = 0;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = a.center - b.center;
                float dist = d.magnitude, sum = ca.worldRadius + cb.worldRadius;
                if (dist >= sum - 1e-4f) return false;
                normal = dist > 1e-6f ? d / dist : new Vector2(0, 1);
                depth = sum - dist;
                return true;
            }
            if (a is CircleCollider2D || b is CircleCollider2D)
            {
                bool aCircle = a is CircleCollider2D;
                CircleCollider2D circle = (CircleCollider2D)(aCircle ? a : b);
                Collider2D box = aCircle ? b : a;
                if (!CircleBox(circle, box, out normal, out depth)) return false;
                if (!aCircle) normal = -normal;
                return true;
            }
            Vector2 delta = a.center - b.center, sumHalf = a.halfSize + b.halfSize;
            float px = sumHalf.x - Math.Abs(delta.x), py = sumHalf.y - Math.Abs(delta.y);
            if (px <= 1e-4f || py <= 1e-4f) return false;
            if (px < py) { normal = new Vector2(Math.Sign(delta.x) == 0 ? 1 : Math.Sign(delta.x), 0); depth = px; }
            else { normal = new Vector2(0, Math.Sign(delta.y) == 0 ? 1 : Math.Sign(delta.y)); depth = py; }
            return true;
        }

        /// <summary>Normal points from the box toward the circle.</summary>
        private static bool CircleBox(CircleCollider2D circle, Collider2D box, out Vector2 normal, out float depth)
        {
            Vector2 c = circle.center, bc = box.center, h = box.halfSize;
            float r = circle.worldRadius;
            Vector2 closest = new Vector2(Math.Clamp(c.x, bc.x - h.x, bc.x + h.x), Math.Clamp(c.y, bc.y - h.y, bc.y + h.y));
            Vector2 d = c - closest;
            float dist = d.magnitude;
            normal = Vector2.zero; depth = 0;
            if (dist > 1e-6f)
            {
                if (dist >= r - 1e-4f) return false;
                normal = d / dist;
                depth = r - dist;
                return true;
            }
            Vector2 rel = c - bc;
            float ex = h.x - Math.Abs(rel.x), ey = h.y - Math.Abs(rel.y);
            if (ex < ey) { normal = new Vector2(rel.x < 0 ? -1 : 1, 0); depth = ex + r; }
            else { normal = new Vector2(0, rel.y < 0 ? -1 : 1); depth = ey + r; }
            return true;
        }

        /// <summary>Every collider the ray meets, triggers too, nearest first; one holding the origin is met at
        /// distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in LiveColliders())
            {
                float t = c is CircleCollider2D circle ? RayCircle(origin, dir, c.center, circle.worldRadius) : RayBox(origin, dir, c.center, c.halfSize);
                if (t >= 0 && t <= distance) hits.Add(new RaycastHit2D { point = origin + dir * t, distance = t, collider = c });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        private static float RayBox(Vector2 o, Vector2 d, Vector2 center, Vector2 half)
        {
            float tMin = 0, tMax = float.PositiveInfinity;
            float[] oo = { o.x, o.y }, dd = { d.x, d.y }, lo = { center.x - half.x, center.y - half.y }, hi = { center.x + half.x, center.y + half.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            return tMin <= tMax ? tMin : -1;
        }

        private static float RayCircle(Vector2 o, Vector2 d, Vector2 center, float r)
        {
            Vector2 m = o - center;
            float c = Vector2.Dot(m, m) - r * r;
            if (c <= 0) return 0;
            float b = Vector2.Dot(m, d), disc = b * b - c;
            if (b > 0 || disc < 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }
    }
}

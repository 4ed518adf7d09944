// Stand-in for the Unity engine: 2D physics. Each fixed step moves the rigidbodies by their
// velocity, pushes a moving body's solid collider out of a solid collider without a body (a wall)
// and turns its velocity back on that axis, then sends the trigger and collision messages of the
// collider pairs that overlap. No gravity and no other collision response; every layer meets
// every layer but the pairs that the host (as Unity's project settings would) sets apart with
// IgnoreLayerCollision.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField] private Vector2 m_Velocity;
        private Vector2? movePosition;

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public void MovePosition(Vector2 position) { movePosition = position; }

        internal void Step(float dt)
        {
            if (movePosition.HasValue) { position = movePosition.Value; movePosition = null; }
            else if (m_Velocity.x != 0f || m_Velocity.y != 0f) position = position + m_Velocity * dt;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>World box around the shape.</summary>
        public Bounds bounds
        {
            get
            {
                Vector2[] corners = Corners().Select(p => (Vector2)transform.TransformPoint(p + m_Offset)).ToArray();
                float minX = corners.Min(p => p.x), maxX = corners.Max(p => p.x);
                float minY = corners.Min(p => p.y), maxY = corners.Max(p => p.y);
                return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2), new Vector3(maxX - minX, maxY - minY));
            }
        }

        internal abstract IEnumerable<Vector2> Corners();

        internal virtual bool Contains(Vector2 p)
        {
            Bounds b = bounds;
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }

        internal virtual bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D) return other.Overlaps(this);
            Bounds a = bounds, b = other.bounds;
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        /// <summary>Where along the segment (0 to 1) it first enters the shape, or -1.</summary>
        internal virtual float Cross(Vector2 from, Vector2 to)
        {
            Bounds b = bounds;
            float t0 = 0f, t1 = 1f;
            float[] p = { from.x, from.y }, d = { to.x - from.x, to.y - from.y };
            float[] lo = { b.min.x, b.min.y }, hi = { b.max.x, b.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (d[i] == 0f) { if (p[i] < lo[i] || p[i] > hi[i]) return -1f; continue; }
                float a = (lo[i] - p[i]) / d[i], c = (hi[i] - p[i]) / d[i];
                if (a > c) { float s = a; a = c; c = s; }
                t0 = Mathf.Max(t0, a);
                t1 = Mathf.Min(t1, c);
                if (t0 > t1) return -1f;
            }
            return t0;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1, 1);
        public Vector2 size { get { return m_Size; } set { m_Size = value; } }
        internal override IEnumerable<Vector2> Corners()
        {
            Vector2 h = m_Size / 2f;
            return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(-h.x, h.y), new Vector2(h.x, h.y) };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] private Vector2[] m_Points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public Vector2[] points { get { return m_Points; } set { m_Points = value; } }
        internal override IEnumerable<Vector2> Corners() { return m_Points; }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        Vector2 Center { get { return transform.TransformPoint(offset); } }
        float WorldRadius { get { Vector3 s = transform.lossyScale; return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

        internal override IEnumerable<Vector2> Corners()
        {
            return new[] { new Vector2(-m_Radius, -m_Radius), new Vector2(m_Radius, m_Radius) };
        }

        internal override bool Contains(Vector2 p) { return Vector2.Distance(p, Center) <= WorldRadius; }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c) return Vector2.Distance(Center, c.Center) < WorldRadius + c.WorldRadius;
            Bounds b = other.bounds;
            Vector2 o = Center;
            Vector2 nearest = new Vector2(Mathf.Clamp(o.x, b.min.x, b.max.x), Mathf.Clamp(o.y, b.min.y, b.max.y));
            return Vector2.Distance(o, nearest) < WorldRadius;
        }

        internal override float Cross(Vector2 from, Vector2 to)
        {
            Vector2 d = to - from, f = from - Center;
            float a = d.x * d.x + d.y * d.y, b = 2 * (f.x * d.x + f.y * d.y), c = f.x * f.x + f.y * f.y - WorldRadius * WorldRadius;
            if (c <= 0f) return 0f;
            float disc = b * b - 4 * a * c;
            if (a == 0f || disc < 0f) return -1f;
            float t = (-b - Mathf.Sqrt(disc)) / (2 * a);
            return t >= 0f && t <= 1f ? t : -1f;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only the collider is filled in this stub; Unity's hit also carries a point, normal,
        /// distance and fraction.
        /// </summary>
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>The index of a named layer; a name not met before gets the next free index.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name is added and gets an index in this stub, unlike Unity, which returns
            // -1 for a layer name that is not defined.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        /// <summary>Whether colliders on the two layers meet (Unity's layer collision matrix).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            (int, int) pair = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
            if (ignore) ignoredLayers.Add(pair); else ignoredLayers.Remove(pair);
        }

        static bool Ignored(Shape a, Shape b)
        {
            int l1 = a.collider.gameObject.layer, l2 = b.collider.gameObject.layer;
            return ignoredLayers.Contains(l1 < l2 ? (l1, l2) : (l2, l1));
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);
        }

        /// <summary>The first collider that the segment from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MaxValue;
            // Every enabled collider is tried whatever its layer, unlike Unity's Linecast, whose
            // default mask leaves out the Ignore Raycast layer.
            foreach (Collider2D c in Colliders())
            {
                float t = c.Cross(start, end);
                if (t >= 0f && t < best) { best = t; hit.collider = c; }
            }
            return hit;
        }

        /// <summary>A collider's world shape, worked out once a step.</summary>
        class Shape
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public Bounds box;
            public CircleCollider2D circle;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.circle == null && b.circle == null)
                return a.box.min.x < b.box.max.x && b.box.min.x < a.box.max.x && a.box.min.y < b.box.max.y && b.box.min.y < a.box.max.y;
            return a.circle != null ? a.circle.Overlaps(b.collider) : b.circle.Overlaps(a.collider);
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Step(dt);

            List<Shape> shapes = Colliders().Select(c => new Shape { collider = c, body = c.attachedRigidbody, box = c.bounds, circle = c as CircleCollider2D })
                .OrderBy(s => s.box.min.x).ToList();
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count && shapes[j].box.min.x <= shapes[i].box.max.x; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if ((a.body == null && b.body == null) || (a.body != null && a.body == b.body) || Ignored(a, b) || !Overlap(a, b)) continue;
                    now.Add(a.collider.id < b.collider.id ? (a.collider, b.collider) : (b.collider, a.collider));
                    Bounce(a, b);
                }
            HashSet<(Collider2D, Collider2D)> current = new HashSet<(Collider2D, Collider2D)>(now);
            // Pairs that stopped overlapping are dropped without a message, unlike Unity, which
            // sends OnTriggerExit2D or OnCollisionExit2D; a solid pair that stays in contact also
            // gets no OnCollisionStay2D here.
            touching.RemoveWhere(p => !current.Contains(p));
            foreach ((Collider2D a, Collider2D b) in now.OrderBy(p => p.Item1.id).ThenBy(p => p.Item2.id))
            {
                if (!a || !b || !a.enabled || !b.enabled) continue;
                bool entered = touching.Add((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string message = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                    Tell(a, message, b);
                    Tell(b, message, a);
                }
                else if (entered)
                {
                    Tell(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Tell(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        /// <summary>
        /// The one collision response: a moving body's solid collider that overlaps a solid collider
        /// without a body is pushed out along the shallower axis, and its velocity on that axis turns
        /// back if it was heading in.
        /// </summary>
        static void Bounce(Shape a, Shape b)
        {
            if (a.collider.isTrigger || b.collider.isTrigger) return;
            if (a.body == null) { Shape s = a; a = b; b = s; }
            Rigidbody2D body = a.body;
            if (b.body != null || body.velocity == Vector2.zero) return;
            Bounds m = a.collider.bounds, w = b.collider.bounds;
            float left = m.max.x - w.min.x, right = w.max.x - m.min.x, down = m.max.y - w.min.y, up = w.max.y - m.min.y;
            float dx = left < right ? -left : right, dy = down < up ? -down : up;
            Vector2 v = body.velocity;
            if (Mathf.Abs(dx) < Mathf.Abs(dy)) { body.position += new Vector2(dx, 0f); if (v.x * dx < 0f) v.x = -v.x; }
            else { body.position += new Vector2(0f, dy); if (v.y * dy < 0f) v.y = -v.y; }
            body.velocity = v;
        }

        static void Tell(Collider2D self, string message, object arg)
        {
            if (!self) return;
            Host.Send(self.gameObject, message, arg);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Host.Send(body.gameObject, message, arg);
        }

        internal static void Reset() { touching.Clear(); ignoredLayers.Clear(); }
    }
}

// Stand-in for the Unity engine (UnityEngine): plain 2D physics. Physics2D (gravity, layer matrix, point and circle
// queries), Collision2D and ContactPoint2D, and the engine's fixed step: bodies move, bounce off colliders, and
// OnCollision…2D / OnTrigger…2D messages start, continue and end.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);
        static readonly Vector2 s_defaultGravity = new Vector2(0, -9.81f);
        static readonly int[] s_ignored = new int[32];

        public static Vector2 gravity { get; set; } = s_defaultGravity;

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                s_ignored[layer1] |= 1 << layer2;
                s_ignored[layer2] |= 1 << layer1;
            }
            else
            {
                s_ignored[layer1] &= ~(1 << layer2);
                s_ignored[layer2] &= ~(1 << layer1);
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (s_ignored[layer1] & (1 << layer2)) != 0; }

        /// <summary>The collider at the point (triggers too); when several, the nearest the camera (smallest z), then the newest.</summary>
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            Collider2D best = null;
            float bestZ = 0;
            foreach (Collider2D c in Engine.Live<Collider2D>())
            {
                if ((layerMask & (1 << c.m_gameObject.m_layer)) == 0 || !c.OverlapPoint(point)) continue;
                float z = c.transform.position.z;
                if (best == null || z < bestZ || (z == bestZ && c.m_instanceId > best.m_instanceId))
                {
                    best = c;
                    bestZ = z;
                }
            }
            return best;
        }

        /// <summary>Every collider (triggers too) that the circle touches.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) { return OverlapCircleAll(point, radius, DefaultRaycastLayers); }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            Shape2D circle = Shape2D.Circle(null, point, radius);
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Engine.Live<Collider2D>())
            {
                if ((layerMask & (1 << c.m_gameObject.m_layer)) == 0) continue;
                Shape2D.Contact contact;
                if (Shape2D.Touch(c.WorldShape(), circle, out contact) && contact.depth >= 0) found.Add(c);
            }
            return found.ToArray();
        }

        internal static void Reset()
        {
            gravity = s_defaultGravity;
            Array.Clear(s_ignored, 0, s_ignored.Length);
        }
    }

    /// <summary>3D physics: only its gravity is read.</summary>
    public static class Physics
    {
        /// <summary>
        /// A fixed value with no setter in this stub, unlike Unity, where Physics.gravity can be
        /// read and set; assigning to it here does not compile.
        /// </summary>
        public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        /// <summary>Points from the other collider towards the receiver's own.</summary>
        public Vector2 normal { get; internal set; }
        /// <summary>The other collider.</summary>
        public Collider2D collider { get; internal set; }
        /// <summary>The receiver's own collider.</summary>
        public Collider2D otherCollider { get; internal set; }
    }

    /// <summary>A contact as its receiver sees it: collider is the other one.</summary>
    public class Collision2D
    {
        /// <summary>
        /// Only collider, gameObject and contacts exist in this stub, while Unity's Collision2D
        /// also carries otherCollider, rigidbody, otherRigidbody, relativeVelocity, contactCount
        /// and GetContact.
        /// </summary>
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.m_gameObject; } }
        /// <summary>One contact while touching; none in OnCollisionExit2D.</summary>
        public ContactPoint2D[] contacts { get; internal set; }
    }

    /// <summary>
    /// A collider's shape in world space: a circle, a closed convex polygon (boxes; polygons by their bounds) or an
    /// open chain of segments (edges). Touch finds how deep two shapes meet and along which normal.
    /// </summary>
    internal sealed class Shape2D
    {
        public struct Contact
        {
            public Vector2 point;
            /// <summary>From the second shape towards the first.</summary>
            public Vector2 normal;
            /// <summary>Overlap; negative is the gap between shapes that do not meet.</summary>
            public float depth;
        }

        public Collider2D collider;
        public Rigidbody2D body;
        public bool isCircle, closed;
        public Vector2 center;
        public float radius;
        public Vector2[] points;
        public Vector2 min, max;

        public static Shape2D Circle(Collider2D c, Vector2 center, float radius)
        {
            Vector2 r = new Vector2(radius, radius);
            return new Shape2D { collider = c, isCircle = true, center = center, radius = radius, min = center - r, max = center + r };
        }

        public static Shape2D Polygon(Collider2D c, Vector2[] points, bool closed)
        {
            Shape2D s = new Shape2D { collider = c, points = points, closed = closed };
            s.min = s.max = points.Length > 0 ? points[0] : Vector2.zero;
            foreach (Vector2 p in points)
            {
                s.min = Vector2.Min(s.min, p);
                s.max = Vector2.Max(s.max, p);
            }
            s.center = (s.min + s.max) / 2;
            return s;
        }

        /// <summary>The smallest half width of the shape (none for a chain), for keeping steps short enough not to pass through others.</summary>
        public float Thickness
        {
            get { return isCircle ? radius : closed ? Math.Min(max.x - min.x, max.y - min.y) / 2 : float.MaxValue; }
        }

        public bool Contains(Vector2 p)
        {
            if (isCircle) return (p - center).sqrMagnitude <= radius * radius;
            if (!closed || p.x < min.x || p.x > max.x || p.y < min.y || p.y > max.y) return false;
            int sign = 0;
            for (int i = 0; i < points.Length; i++)
            {
                Vector2 a = points[i], b = points[(i + 1) % points.Length];
                float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                int s = cross > 1e-6f ? 1 : cross < -1e-6f ? -1 : 0;
                if (s == 0) continue;
                if (sign != 0 && s != sign) return false;
                sign = s;
            }
            return true;
        }

        public bool NearBox(Shape2D o, float margin)
        {
            return min.x - margin <= o.max.x && o.min.x - margin <= max.x && min.y - margin <= o.max.y && o.min.y - margin <= max.y;
        }

        /// <summary>How a and b meet (normal from b towards a). False when the pair has no test (two chains).</summary>
        public static bool Touch(Shape2D a, Shape2D b, out Contact c)
        {
            if (a.isCircle && b.isCircle) return CircleCircle(a, b, out c);
            if (a.isCircle) return CirclePolygon(a, b, out c);
            if (b.isCircle)
            {
                bool hit = CirclePolygon(b, a, out c);
                c.normal = -c.normal;
                return hit;
            }
            if (a.closed && b.closed) return Separate(a.points, b.points, out c);
            if (a.closed) return PolygonChain(a, b, out c);
            if (b.closed)
            {
                bool hit = PolygonChain(b, a, out c);
                c.normal = -c.normal;
                return hit;
            }
            c = new Contact();
            return false;
        }

        static bool CircleCircle(Shape2D a, Shape2D b, out Contact c)
        {
            Vector2 d = a.center - b.center;
            float dist = d.magnitude;
            c.normal = dist > 1e-6f ? d / dist : Vector2.up;
            c.depth = a.radius + b.radius - dist;
            c.point = a.center - c.normal * (a.radius - c.depth / 2);
            return true;
        }

        static bool CirclePolygon(Shape2D circle, Shape2D poly, out Contact c)
        {
            Vector2 p = circle.center, closest = p, edge = Vector2.right;
            float best = float.MaxValue;
            int n = poly.points.Length, segments = poly.closed ? n : n - 1;
            for (int i = 0; i < segments; i++)
            {
                Vector2 a = poly.points[i], b = poly.points[(i + 1) % n], q = ClosestOnSegment(a, b, p);
                float d = (p - q).sqrMagnitude;
                if (d < best) { best = d; closest = q; edge = b - a; }
            }
            if (n == 1) { closest = poly.points[0]; best = (p - closest).sqrMagnitude; }
            float dist = (float)Math.Sqrt(best);
            bool inside = poly.closed && poly.Contains(p);
            Vector2 normal;
            if (dist > 1e-6f) normal = inside ? (closest - p) / dist : (p - closest) / dist;
            else
            {
                normal = new Vector2(-edge.y, edge.x).normalized;
                Vector2 away = poly.closed ? closest - poly.center : Vector2.up;
                if (Vector2.Dot(normal, away) < 0) normal = -normal;
            }
            c.normal = normal;
            c.depth = inside ? circle.radius + dist : circle.radius - dist;
            c.point = closest;
            return n > 0;
        }

        static Vector2 ClosestOnSegment(Vector2 a, Vector2 b, Vector2 p)
        {
            Vector2 ab = b - a;
            float len = ab.sqrMagnitude;
            if (len < 1e-12f) return a;
            float t = Mathf.Clamp01(Vector2.Dot(p - a, ab) / len);
            return a + ab * t;
        }

        /// <summary>The deepest meeting of the polygon with one segment of the chain.</summary>
        static bool PolygonChain(Shape2D poly, Shape2D chain, out Contact c)
        {
            c = new Contact { depth = float.MinValue };
            bool any = false;
            for (int i = 0; i + 1 < chain.points.Length; i++)
            {
                Contact s;
                if (!Separate(poly.points, new[] { chain.points[i], chain.points[i + 1] }, out s) || s.depth <= c.depth) continue;
                c = s;
                any = true;
            }
            return any;
        }

        /// <summary>Separating axes of two convex point sets: the axis of least overlap gives depth and normal (b towards a).</summary>
        static bool Separate(Vector2[] a, Vector2[] b, out Contact c)
        {
            c = new Contact { depth = float.MaxValue };
            for (int pass = 0; pass < 2; pass++)
            {
                Vector2[] pts = pass == 0 ? a : b;
                for (int i = 0; i < pts.Length; i++)
                {
                    Vector2 e = pts[(i + 1) % pts.Length] - pts[i];
                    Vector2 axis = new Vector2(-e.y, e.x);
                    float len = axis.magnitude;
                    if (len < 1e-9f) continue;
                    axis /= len;
                    float aMin, aMax, bMin, bMax;
                    Project(a, axis, out aMin, out aMax);
                    Project(b, axis, out bMin, out bMax);
                    float aboveB = bMax - aMin, belowB = aMax - bMin;
                    float overlap = Math.Min(aboveB, belowB);
                    if (overlap >= c.depth) continue;
                    c.depth = overlap;
                    c.normal = aboveB <= belowB ? axis : -axis;
                }
            }
            if (c.depth == float.MaxValue) return false;
            Vector2 aLo = a[0], aHi = a[0], bLo = b[0], bHi = b[0];
            foreach (Vector2 p in a) { aLo = Vector2.Min(aLo, p); aHi = Vector2.Max(aHi, p); }
            foreach (Vector2 p in b) { bLo = Vector2.Min(bLo, p); bHi = Vector2.Max(bHi, p); }
            c.point = (Vector2.Max(aLo, bLo) + Vector2.Min(aHi, bHi)) / 2;
            return true;
        }

        static void Project(Vector2[] pts, Vector2 axis, out float lo, out float hi)
        {
            lo = float.MaxValue;
            hi = float.MinValue;
            foreach (Vector2 p in pts)
            {
                float d = Vector2.Dot(p, axis);
                if (d < lo) lo = d;
                if (d > hi) hi = d;
            }
        }
    }

    public static partial class Engine
    {
        /// <summary>How near (world units) two colliders count as touching, so a resting body stays in contact.</summary>
        const float ContactSkin = 0.01f;
        const int MaxSubsteps = 16;

        class Pair
        {
            public Collider2D a, b;
            public Rigidbody2D bodyA, bodyB;
            public bool trigger;
            public Shape2D.Contact contact;
        }

        static Dictionary<long, Pair> s_contacts = new Dictionary<long, Pair>();

        static partial void ResetPhysics()
        {
            s_contacts.Clear();
            s_mouseOver = null;
            s_mousePressed = null;
            Physics2D.Reset();
        }

        /// <summary>
        /// Moves the bodies over the fixed step in substeps short enough not to pass through thin colliders, bouncing
        /// dynamic bodies off what they run into, then sends the contact messages.
        /// </summary>
        static partial void StepPhysics()
        {
            float dt = Time.fixedDeltaTime;
            List<Rigidbody2D> bodies = Live<Rigidbody2D>();
            List<Shape2D> shapes = new List<Shape2D>();
            Dictionary<Rigidbody2D, List<int>> shapesOf = new Dictionary<Rigidbody2D, List<int>>(ReferenceEqualityComparer.Instance);
            foreach (Collider2D c in Live<Collider2D>())
            {
                Rigidbody2D body = c.attachedRigidbody;
                if (body != null && !body.m_live) body = null;
                Shape2D s = c.WorldShape();
                s.body = body;
                if (body != null)
                {
                    List<int> list;
                    if (!shapesOf.TryGetValue(body, out list)) shapesOf[body] = list = new List<int>();
                    list.Add(shapes.Count);
                }
                shapes.Add(s);
            }

            int steps = 1;
            foreach (Rigidbody2D body in bodies)
            {
                List<int> own;
                if (!shapesOf.TryGetValue(body, out own)) continue;
                float thin = float.MaxValue;
                foreach (int i in own) thin = Math.Min(thin, Math.Max(shapes[i].Thickness, 0.01f));
                float travel = (body.velocity + Physics2D.gravity * (body.gravityScale * dt)).magnitude * dt;
                steps = Math.Max(steps, Math.Min(MaxSubsteps, (int)Math.Ceiling(travel / (thin / 2))));
            }

            Dictionary<long, Pair> touched = new Dictionary<long, Pair>();
            float h = dt / steps;
            for (int step = 0; step < steps; step++)
            {
                foreach (Rigidbody2D body in bodies)
                {
                    body.Integrate(h);
                    Refresh(shapes, shapesOf, body);
                }
                for (int i = 0; i < shapes.Count; i++)
                {
                    if (shapes[i].body == null) continue;
                    for (int j = 0; j < shapes.Count; j++)
                    {
                        Shape2D a = shapes[i], b = shapes[j];
                        if (!Candidates(i, j, a, b) || a.collider.isTrigger || b.collider.isTrigger) continue;
                        if (!IsDynamic(a.body) && !IsDynamic(b.body)) continue;
                        Shape2D.Contact c;
                        if (!a.NearBox(b, ContactSkin) || !Shape2D.Touch(a, b, out c) || c.depth <= -ContactSkin) continue;
                        long key = Key(a.collider, b.collider);
                        if (!touched.ContainsKey(key)) touched[key] = MakePair(a, b, false, c);
                        if (c.depth > 0) Respond(shapes, shapesOf, a.body, b.body, c);
                    }
                }
            }

            Dictionary<long, Pair> current = new Dictionary<long, Pair>();
            for (int i = 0; i < shapes.Count; i++)
            {
                if (shapes[i].body == null) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    Shape2D a = shapes[i], b = shapes[j];
                    if (!Candidates(i, j, a, b)) continue;
                    long key = Key(a.collider, b.collider);
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    Pair pair;
                    if (!trigger && touched.TryGetValue(key, out pair)) { current[key] = pair; continue; }
                    if (!trigger && !IsDynamic(a.body) && !IsDynamic(b.body)) continue;
                    Shape2D.Contact c;
                    if (!a.NearBox(b, ContactSkin) || !Shape2D.Touch(a, b, out c)) continue;
                    if (trigger ? c.depth > 0 : c.depth > -ContactSkin) current[key] = MakePair(a, b, trigger, c);
                }
            }

            Dictionary<long, Pair> previous = s_contacts;
            s_contacts = current;
            foreach (KeyValuePair<long, Pair> entry in current)
                SendContact(entry.Value, previous.ContainsKey(entry.Key) ? "Stay2D" : "Enter2D");
            foreach (KeyValuePair<long, Pair> entry in previous)
            {
                Pair p = entry.Value;
                if (!current.ContainsKey(entry.Key) && !p.a.m_destroyed && !p.b.m_destroyed) SendContact(p, "Exit2D");
            }
        }

        /// <summary>A pair of shapes to test once: one with a body, not both on one body, layers that meet.</summary>
        static bool Candidates(int i, int j, Shape2D a, Shape2D b)
        {
            if (i == j || (b.body != null && j < i) || ReferenceEquals(a.body, b.body)) return false;
            return !Physics2D.GetIgnoreLayerCollision(a.collider.m_gameObject.m_layer, b.collider.m_gameObject.m_layer);
        }

        /// <summary>
        /// Every attached body counts as dynamic here, and its body type is never read; a collider
        /// with no body is the only static case. In Unity, kinematic and static bodies are not
        /// pushed or bounced by contacts.
        /// </summary>
        static bool IsDynamic(Rigidbody2D body) { return body != null; }

        static long Key(Collider2D a, Collider2D b)
        {
            int lo = Math.Min(a.m_instanceId, b.m_instanceId), hi = Math.Max(a.m_instanceId, b.m_instanceId);
            return ((long)lo << 32) | (uint)hi;
        }

        static Pair MakePair(Shape2D a, Shape2D b, bool trigger, Shape2D.Contact c)
        {
            return new Pair { a = a.collider, b = b.collider, bodyA = a.body, bodyB = b.body, trigger = trigger, contact = c };
        }

        /// <summary>Pushes the dynamic bodies out of the overlap (half each when both are) and reflects the velocity of each one moving in.</summary>
        static void Respond(List<Shape2D> shapes, Dictionary<Rigidbody2D, List<int>> shapesOf, Rigidbody2D a, Rigidbody2D b, Shape2D.Contact c)
        {
            bool da = IsDynamic(a), db = IsDynamic(b);
            // The push is split evenly whatever the masses, unlike Unity, whose solver weighs each
            // body's response by its mass.
            float share = da && db ? 0.5f : 1f;
            if (da) Bounce(a, c.normal, c.depth * share, shapes, shapesOf);
            if (db) Bounce(b, -c.normal, c.depth * share, shapes, shapesOf);
        }

        static void Bounce(Rigidbody2D body, Vector2 normal, float push, List<Shape2D> shapes, Dictionary<Rigidbody2D, List<int>> shapesOf)
        {
            body.transform.position += (Vector3)(normal * push);
            float into = Vector2.Dot(body.velocity, normal);
            // The speed into the surface is reversed in full, and nothing is lost to friction, so
            // every collision is perfectly elastic. For example, velocity (2, -5) against normal
            // (0, 1) gives into = -5 and a new velocity of (2, 5). In Unity the default bounciness
            // is zero, so a body landing on a collider comes to rest instead.
            if (into < 0) body.velocity -= 2 * into * normal;
            Refresh(shapes, shapesOf, body);
        }

        static void Refresh(List<Shape2D> shapes, Dictionary<Rigidbody2D, List<int>> shapesOf, Rigidbody2D body)
        {
            List<int> own;
            if (!shapesOf.TryGetValue(body, out own)) return;
            foreach (int i in own)
            {
                Shape2D s = shapes[i].collider.WorldShape();
                s.body = body;
                shapes[i] = s;
            }
        }

        /// <summary>Sends OnCollision… or OnTrigger… (suffix Enter2D, Stay2D or Exit2D) to both sides.</summary>
        static void SendContact(Pair p, string phase)
        {
            bool exit = phase == "Exit2D";
            if (p.trigger)
            {
                SendToCollider(p.a, p.bodyA, "OnTrigger" + phase, p.b);
                SendToCollider(p.b, p.bodyB, "OnTrigger" + phase, p.a);
                return;
            }
            Shape2D.Contact c = p.contact;
            SendToCollider(p.a, p.bodyA, "OnCollision" + phase, new Collision2D
            {
                collider = p.b,
                contacts = exit ? new ContactPoint2D[0] : new[] { new ContactPoint2D { point = c.point, normal = c.normal, collider = p.b, otherCollider = p.a } }
            });
            SendToCollider(p.b, p.bodyB, "OnCollision" + phase, new Collision2D
            {
                collider = p.a,
                contacts = exit ? new ContactPoint2D[0] : new[] { new ContactPoint2D { point = c.point, normal = -c.normal, collider = p.a, otherCollider = p.b } }
            });
        }

        /// <summary>To the collider's object, and to its body's object when that is another (parent) one.</summary>
        static void SendToCollider(Collider2D c, Rigidbody2D body, string message, object arg)
        {
            if (c.m_destroyed) return;
            SendMessage(c.m_gameObject, message, arg);
            if (body != null && !body.m_destroyed && !ReferenceEquals(body.m_gameObject, c.m_gameObject)) SendMessage(body.m_gameObject, message, arg);
        }
    }
}

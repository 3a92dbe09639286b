// Stand-in for the Unity engine (UnityEngine): the 2D colliders (circle, box, edge chain, polygon tested by its
// bounds) with their world shapes, bounds and point tests.
using System;

namespace UnityEngine
{
    /// <summary>A 2D collider; with no Rigidbody2D on its object or a parent it is static.</summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The world box around the shape, at the depth of the transform.</summary>
        public Bounds bounds
        {
            get
            {
                Shape2D s = WorldShape();
                float z = transform.position.z;
                Bounds b = new Bounds();
                b.SetMinMax(new Vector3(s.min.x, s.min.y, z), new Vector3(s.max.x, s.max.y, z));
                return b;
            }
        }

        /// <summary>The Rigidbody2D on this object or the nearest parent, or null.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_parent)
                {
                    Rigidbody2D body = (Rigidbody2D)t.m_gameObject.GetComponent(typeof(Rigidbody2D));
                    if (body != null) return body;
                }
                return null;
            }
        }

        public bool OverlapPoint(Vector2 point) { return WorldShape().Contains(point); }

        /// <summary>The shape in world space, from the transform (position, rotation, scale) and offset.</summary>
        internal abstract Shape2D WorldShape();

        internal Vector2 World(Vector2 local) { return transform.TransformPoint(local + offset); }

        /// <summary>A closed convex shape through the world images of the local corners.</summary>
        internal Shape2D Convex(params Vector2[] local)
        {
            Vector2[] points = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++) points[i] = World(local[i]);
            return Shape2D.Polygon(this, points, true);
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape2D.Circle(this, World(Vector2.zero), radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)));
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape2D WorldShape()
        {
            float x = size.x / 2, y = size.y / 2;
            return Convex(new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y));
        }
    }

    /// <summary>A chain of segments through the points (local space); it has no inside.</summary>
    public sealed class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal override Shape2D WorldShape()
        {
            Vector2[] world = new Vector2[points.Length];
            for (int i = 0; i < points.Length; i++) world[i] = World(points[i]);
            return Shape2D.Polygon(this, world, false);
        }
    }

    /// <summary>A polygon through the points (local space), tested as the box around them.</summary>
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Shape2D WorldShape()
        {
            Vector2 lo = new Vector2(float.MaxValue, float.MaxValue), hi = -lo;
            foreach (Vector2 p in points)
            {
                Vector2 w = World(p);
                lo = Vector2.Min(lo, w);
                hi = Vector2.Max(hi, w);
            }
            Vector2[] box = { lo, new Vector2(hi.x, lo.y), hi, new Vector2(lo.x, hi.y) };
            return Shape2D.Polygon(this, box, true);
        }
    }
}

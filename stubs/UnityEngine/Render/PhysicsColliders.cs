// Stand-in for the game engine (UnityEngine): colliders and their world shapes (for rays and contacts).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        static Collider() { Physics.Init(); }

        public bool enabled = true, isTrigger;
        public PhysicMaterial material;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public Bounds bounds { get { Shape s; return GetShape(out s) ? s.bounds : new Bounds(transform.position, Vector3.zero); } }

        internal virtual bool GetShape(out Shape shape) { shape = default(Shape); return false; }

        // The shape in world space: a box around local center with the given half sizes, scaled and
        // turned with the transform, grown by radius r.
        internal Shape MakeShape(Vector3 center, Vector3 half, float r)
        {
            Transform t = transform;
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale;
            Shape sh;
            sh.c = t.TransformPoint(center);
            sh.ax = q * Vector3.right; sh.ay = q * Vector3.up; sh.az = q * Vector3.forward;
            sh.h = new Vector3(Math.Abs(half.x * s.x), Math.Abs(half.y * s.y), Math.Abs(half.z * s.z));
            sh.r = r;
            return sh;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool GetShape(out Shape shape)
        {
            Vector3 s = transform.lossyScale;
            shape = MakeShape(center, Vector3.zero, radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))));
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal override bool GetShape(out Shape shape) { shape = MakeShape(center, size * 0.5f, 0f); return true; }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;

        // A segment along the axis named by direction (0 x, 1 y, 2 z), grown by the radius.
        internal override bool GetShape(out Shape shape)
        {
            Vector3 s = transform.lossyScale;
            float r = 0f, h;
            for (int i = 0; i < 3; i++) if (i != direction) r = Math.Max(r, Math.Abs(s[i]));
            r *= radius;
            h = Math.Max(0f, height * Math.Abs(s[direction]) * 0.5f - r);
            shape = MakeShape(center, Vector3.zero, r);
            Vector3 half = Vector3.zero;
            half[direction] = h;
            shape.h = half;
            return true;
        }
    }

    // Tested by the box of its mesh's bounds.
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;

        internal override bool GetShape(out Shape shape)
        {
            Mesh mesh = sharedMesh;
            if (mesh == null) { MeshFilter f = GetComponent<MeshFilter>(); if (f != null) mesh = f.sharedMesh; }
            if (mesh == null) { shape = default(Shape); return false; }
            Bounds b = mesh.bounds;
            shape = MakeShape(b.center, b.extents, 0f);
            return true;
        }
    }

    // A world shape: the points within r of the box c + ax*[-h.x,h.x] + ay*[-h.y,h.y] + az*[-h.z,h.z]
    // (unit axes). A sphere has h = 0, a capsule one non-zero half length, a box r = 0.
    internal struct Shape
    {
        public Vector3 c, ax, ay, az, h;
        public float r;

        public Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - c;
            return c + ax * Clamp(Vector3.Dot(d, ax), h.x) + ay * Clamp(Vector3.Dot(d, ay), h.y) + az * Clamp(Vector3.Dot(d, az), h.z);
        }

        static float Clamp(float v, float e) { return v < -e ? -e : v > e ? e : v; }

        Vector3 Axis(int i) { return i == 0 ? ax : i == 1 ? ay : az; }

        public Bounds bounds
        {
            get
            {
                Vector3 e = new Vector3(r, r, r);
                for (int i = 0; i < 3; i++)
                {
                    Vector3 a = Axis(i);
                    e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z)) * h[i];
                }
                return new Bounds(c, e * 2f);
            }
        }

        // Where the ray enters the shape; a ray that starts inside hits nothing, as in the engine.
        public bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Vector3 o = ray.origin, d = ray.direction;
            if (r <= 0f)
            {
                float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    Vector3 a = Axis(i);
                    float e = Vector3.Dot(o - c, a), f = Vector3.Dot(d, a), hi = h[i];
                    if (Math.Abs(f) < 1e-9f) { if (Math.Abs(e) > hi) return false; continue; }
                    float t1 = (-hi - e) / f, t2 = (hi - e) / f, sign = -1f;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
                    if (t1 > tMin) { tMin = t1; normal = a * sign; }
                    tMax = Math.Min(tMax, t2);
                    if (tMin > tMax) return false;
                }
                distance = tMin;
                return tMin >= 0f && !float.IsInfinity(tMin);
            }
            if ((o - Closest(o)).sqrMagnitude < r * r) return false;
            Vector3 u = ax * h.x + ay * h.y + az * h.z, p0 = c - u, p1 = c + u;
            float best = float.PositiveInfinity;
            float len = u.magnitude;
            if (len > 0f)
            {
                // The side of the cylinder between the two end spheres.
                Vector3 n = u / len, m = o - c;
                Vector3 mp = m - n * Vector3.Dot(m, n), dp = d - n * Vector3.Dot(d, n);
                float a = Vector3.Dot(dp, dp), b = Vector3.Dot(mp, dp), cc = Vector3.Dot(mp, mp) - r * r, disc = b * b - a * cc;
                if (a > 1e-12f && disc >= 0f)
                {
                    float t = (-b - (float)Math.Sqrt(disc)) / a;
                    float along = Vector3.Dot(m + d * t, n);
                    if (t >= 0f && Math.Abs(along) <= len) { best = t; normal = (mp + dp * t).normalized; }
                }
            }
            SphereHit(o, d, p0, ref best, ref normal);
            if (len > 0f) SphereHit(o, d, p1, ref best, ref normal);
            distance = best;
            return !float.IsInfinity(best);
        }

        void SphereHit(Vector3 o, Vector3 d, Vector3 p, ref float best, ref Vector3 normal)
        {
            Vector3 m = o - p;
            float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r, disc = b * b - cc;
            if (disc < 0f) return;
            float t = -b - (float)Math.Sqrt(disc);
            if (t >= 0f && t < best) { best = t; normal = (m + d * t) / r; }
        }

        // Closest points of the two cores by alternating projection (both are convex); the shapes
        // overlap when these are within the sum of the radii.
        public static bool Overlap(Shape a, Shape b, out Vector3 pa, out Vector3 pb)
        {
            pa = a.Closest(b.c);
            pb = b.Closest(pa);
            for (int i = 0; i < 24; i++)
            {
                Vector3 na = a.Closest(pb), nb = b.Closest(na);
                bool still = (na - pa).sqrMagnitude < 1e-10f && (nb - pb).sqrMagnitude < 1e-10f;
                pa = na; pb = nb;
                if (still) break;
            }
            float rr = a.r + b.r;
            return (pa - pb).sqrMagnitude <= rr * rr + 1e-8f;
        }
    }
}

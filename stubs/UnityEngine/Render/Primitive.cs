// Stand-in for the game engine (UnityEngine): GameObject.CreatePrimitive and the built-in primitive meshes (made here, shared as the engine's are).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public partial class GameObject
    {
        static readonly Dictionary<PrimitiveType, Mesh> primitiveMeshes = new Dictionary<PrimitiveType, Mesh>();
        static Material defaultMaterial;

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            Mesh mesh;
            if (!primitiveMeshes.TryGetValue(type, out mesh)) primitiveMeshes[type] = mesh = PrimitiveMeshes.Make(type);
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            if (defaultMaterial == null) { defaultMaterial = new Material(Shader.Find("Standard")); defaultMaterial.name = "Default-Material"; }
            go.AddComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
            switch (type)
            {
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule:
                case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                default: go.AddComponent<MeshCollider>().sharedMesh = mesh; break;
            }
            return go;
        }
    }

    // The engine's sizes: cube 1, sphere diameter 1, capsule and cylinder 2 high and 1 wide, plane 10 by 10 facing up, quad 1 by 1 facing -z.
    static class PrimitiveMeshes
    {
        /// <summary>
        /// The sphere and capsule here have 24 segments around and 16 steps from pole to pole, so
        /// their vertex and triangle counts differ from the engine's built-in sphere and capsule;
        /// only the outer sizes match.
        /// </summary>
        const int Around = 24, Rings = 16;

        internal static Mesh Make(PrimitiveType type)
        {
            var v = new List<Vector3>();
            var uv = new List<Vector2>();
            var t = new List<int>();
            switch (type)
            {
                case PrimitiveType.Cube:
                    foreach (Vector3 n in new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back })
                    {
                        Vector3 du = n.y != 0f ? Vector3.right : Vector3.up, dv = Vector3.Cross(n, du), corner = (n - du - dv) * 0.5f;
                        Sheet(v, uv, t, 1, 1, (i, j) => corner + du * i + dv * j);
                    }
                    break;
                case PrimitiveType.Sphere:
                    Lathe(v, uv, t, Rings, k => Arc(k * Mathf.PI / Rings, 0f));
                    break;
                case PrimitiveType.Capsule:
                    Lathe(v, uv, t, Rings + 1, k => k <= Rings / 2 ? Arc(k * Mathf.PI / Rings, -0.5f) : Arc((k - 1) * Mathf.PI / Rings, 0.5f));
                    break;
                case PrimitiveType.Cylinder:
                    Lathe(v, uv, t, 1, k => new Vector2(0.5f, k * 2f - 1f));
                    Lathe(v, uv, t, 1, k => new Vector2(0.5f * (1 - k), 1f));
                    Lathe(v, uv, t, 1, k => new Vector2(0.5f * k, -1f));
                    break;
                case PrimitiveType.Plane:
                    Sheet(v, uv, t, 10, 10, (i, j) => new Vector3(j - 5f, 0f, i - 5f));
                    break;
                case PrimitiveType.Quad:
                    Sheet(v, uv, t, 1, 1, (i, j) => new Vector3(j - 0.5f, i - 0.5f, 0f));
                    break;
            }
            var mesh = new Mesh();
            mesh.name = type.ToString();
            mesh.vertices = v.ToArray();
            mesh.uv = uv.ToArray();
            mesh.triangles = t.ToArray();
            mesh.RecalculateNormals();
            Vector3[] normals = mesh.normals;
            for (int i = 0; i < normals.Length; i++) if (normals[i] == Vector3.zero) normals[i] = v[i].y > 0f ? Vector3.up : Vector3.down;
            mesh.normals = normals;
            return mesh;
        }

        // A point of a half circle of radius 0.5 from the bottom (angle 0) to the top (angle pi), as (radius, height).
        static Vector2 Arc(float angle, float centerY) { return new Vector2(0.5f * Mathf.Sin(angle), centerY - 0.5f * Mathf.Cos(angle)); }

        // The profile (radius, height) turned around the y axis.
        static void Lathe(List<Vector3> v, List<Vector2> uv, List<int> t, int steps, Func<int, Vector2> profile)
        {
            Sheet(v, uv, t, steps, Around, (k, j) =>
            {
                Vector2 p = profile(k);
                float a = j * 2f * Mathf.PI / Around;
                return new Vector3(p.x * Mathf.Cos(a), p.y, p.x * Mathf.Sin(a));
            });
        }

        // A grid of (nu+1) x (nv+1) vertices; its faces point along Cross(at(i+1,j) - at(i,j), at(i,j+1) - at(i,j)),
        // which is the engine's clockwise front face.
        static void Sheet(List<Vector3> v, List<Vector2> uv, List<int> t, int nu, int nv, Func<int, int, Vector3> at)
        {
            int start = v.Count;
            for (int i = 0; i <= nu; i++)
                for (int j = 0; j <= nv; j++) { v.Add(at(i, j)); uv.Add(new Vector2((float)j / nv, (float)i / nu)); }
            for (int i = 0; i < nu; i++)
                for (int j = 0; j < nv; j++)
                {
                    int a = start + i * (nv + 1) + j, b = a + nv + 1;
                    t.AddRange(new[] { a, b, a + 1, b, b + 1, a + 1 });
                }
        }
    }
}

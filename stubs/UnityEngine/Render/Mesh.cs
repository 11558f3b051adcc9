// Stand-in for the game engine (UnityEngine): Mesh, MeshFilter and CombineInstance (mesh data kept and computed on the CPU).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// Fixed here: Unity lifts this limit when the mesh's indexFormat is set to UInt32, and
        /// this stub has no such setting.
        /// </summary>
        const int MaxVertices = 65535;
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector4[] tans = new Vector4[0];
        Vector2[] uv0 = new Vector2[0], uv1 = new Vector2[0];
        Color[] cols = new Color[0];
        List<int[]> subs = new List<int[]> { new int[0] };
        internal MeshFilter owner;
        public Bounds bounds;

        public Mesh() { }

        public int vertexCount { get { return verts.Length; } }

        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set
            {
                if (value.Length > MaxVertices) { Debug.LogError("Mesh.vertices is too large. A mesh may not have more than " + MaxVertices + " vertices."); return; }
                foreach (int[] t in subs)
                    foreach (int i in t)
                        if (i >= value.Length) { Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array."); return; }
                if (value.Length != verts.Length)
                {
                    norms = new Vector3[0]; tans = new Vector4[0]; uv0 = new Vector2[0]; uv1 = new Vector2[0]; cols = new Color[0];
                }
                verts = (Vector3[])value.Clone();
            }
        }

        public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = Channel(value, "normals") ?? norms; } }
        public Vector4[] tangents { get { return (Vector4[])tans.Clone(); } set { tans = Channel(value, "tangents") ?? tans; } }
        public Vector2[] uv { get { return (Vector2[])uv0.Clone(); } set { uv0 = Channel(value, "uv") ?? uv0; } }
        public Vector2[] uv2 { get { return (Vector2[])uv1.Clone(); } set { uv1 = Channel(value, "uv2") ?? uv1; } }
        public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = Channel(value, "colors") ?? cols; } }

        // A vertex channel must be empty or have one value per vertex.
        T[] Channel<T>(T[] value, string what)
        {
            if (value == null) return new T[0];
            if (value.Length != 0 && value.Length != verts.Length)
            {
                Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return null;
            }
            return (T[])value.Clone();
        }

        // All submeshes' indices together; setting them makes one submesh.
        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (int[] t in subs) all.AddRange(t);
                return all.ToArray();
            }
            set
            {
                if (!Valid(value)) return;
                subs = new List<int[]> { (int[])value.Clone() };
                RecalculateBounds();
            }
        }

        public int subMeshCount
        {
            get { return subs.Count; }
            set
            {
                if (value < 1) { Debug.LogError("Mesh.subMeshCount can't be less than 1"); return; }
                while (subs.Count < value) subs.Add(new int[0]);
                if (subs.Count > value) subs.RemoveRange(value, subs.Count - value);
            }
        }

        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= subs.Count) { Debug.LogError("Failed getting triangles. Submesh index is out of bounds."); return new int[0]; }
            return (int[])subs[submesh].Clone();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            if (submesh < 0 || submesh >= subs.Count) { Debug.LogError("Failed setting triangles. Submesh index is out of bounds."); return; }
            if (!Valid(triangles)) return;
            subs[submesh] = (int[])triangles.Clone();
            RecalculateBounds();
        }

        bool Valid(int[] t)
        {
            if (t.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return false; }
            foreach (int i in t)
                if (i < 0 || i >= verts.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + t.Length + ", VertexCount: " + verts.Length);
                    return false;
                }
            return true;
        }

        public void Clear()
        {
            verts = new Vector3[0]; norms = new Vector3[0]; tans = new Vector4[0];
            uv0 = new Vector2[0]; uv1 = new Vector2[0]; cols = new Color[0];
            subs = new List<int[]> { new int[0] };
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 min = verts[0], max = verts[0];
            foreach (Vector3 v in verts) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Each vertex gets the sum of its triangles' area-weighted face normals (vertices are shared by index), normalised.
        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            foreach (int[] t in subs)
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 a = verts[t[i]];
                    Vector3 face = Vector3.Cross(verts[t[i + 1]] - a, verts[t[i + 2]] - a);
                    n[t[i]] += face; n[t[i + 1]] += face; n[t[i + 2]] += face;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }

        /// <summary>
        /// Both bodies are empty. In Unity, MarkDynamic only hints how the buffers will be used,
        /// but Optimize reorders the vertex and index data. After Optimize, vertex order and
        /// indices can change in Unity but stay as they are here.
        /// </summary>
        public void MarkDynamic() { }
        public void Optimize() { }

        internal Mesh Copy()
        {
            var m = new Mesh();
            m.name = name;
            m.verts = verts; m.norms = norms; m.tans = tans; m.uv0 = uv0; m.uv1 = uv1; m.cols = cols;
            m.subs = new List<int[]>(subs);
            m.bounds = bounds;
            return m;
        }

        // Appends each instance's submesh (vertices moved by its matrix) into this mesh, as one submesh or one per instance.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var used = new List<CombineInstance>();
            int total = 0;
            bool hasN = false, hasT = false, hasUv = false, hasUv2 = false, hasC = false;
            for (int i = 0; i < combine.Length; i++)
            {
                Mesh m = combine[i].mesh;
                if (m == null) { Debug.LogError("Combine mesh instance " + i + " is null."); continue; }
                if (combine[i].subMeshIndex < 0 || combine[i].subMeshIndex >= m.subs.Count) { Debug.LogError("Submesh index " + combine[i].subMeshIndex + " is invalid for mesh " + m.name); continue; }
                used.Add(combine[i]);
                total += m.verts.Length;
                hasN |= m.norms.Length > 0; hasT |= m.tans.Length > 0; hasUv |= m.uv0.Length > 0; hasUv2 |= m.uv1.Length > 0; hasC |= m.cols.Length > 0;
            }
            if (total > MaxVertices) { Debug.LogError("Mesh.CombineMeshes: the combined mesh would have " + total + " vertices, more than " + MaxVertices + "."); return; }
            var v = new List<Vector3>(); var n = new List<Vector3>(); var t = new List<Vector4>();
            var u = new List<Vector2>(); var u2 = new List<Vector2>(); var c = new List<Color>();
            var parts = new List<int[]>();
            foreach (CombineInstance ci in used)
            {
                Mesh m = ci.mesh;
                int offset = v.Count;
                Matrix4x4 mx = ci.transform;
                for (int i = 0; i < m.verts.Length; i++)
                {
                    v.Add(useMatrices ? mx.MultiplyPoint3x4(m.verts[i]) : m.verts[i]);
                    if (hasN) n.Add(i < m.norms.Length ? (useMatrices ? mx.MultiplyVector(m.norms[i]).normalized : m.norms[i]) : Vector3.zero);
                    if (hasT)
                    {
                        Vector4 tg = i < m.tans.Length ? m.tans[i] : Vector4.zero;
                        Vector3 d = useMatrices ? mx.MultiplyVector(tg).normalized : (Vector3)tg;
                        t.Add(new Vector4(d.x, d.y, d.z, tg.w));
                    }
                    if (hasUv) u.Add(i < m.uv0.Length ? m.uv0[i] : Vector2.zero);
                    if (hasUv2) u2.Add(i < m.uv1.Length ? m.uv1[i] : Vector2.zero);
                    if (hasC) c.Add(i < m.cols.Length ? m.cols[i] : Color.white);
                }
                int[] src = m.subs[ci.subMeshIndex], idx = new int[src.Length];
                for (int i = 0; i < src.Length; i++) idx[i] = src[i] + offset;
                parts.Add(idx);
            }
            verts = v.ToArray(); norms = n.ToArray(); tans = t.ToArray(); uv0 = u.ToArray(); uv1 = u2.ToArray(); cols = c.ToArray();
            if (mergeSubMeshes)
            {
                var all = new List<int>();
                foreach (int[] p in parts) all.AddRange(p);
                subs = new List<int[]> { all.ToArray() };
            }
            else subs = parts.Count > 0 ? parts : new List<int[]> { new int[0] };
            RecalculateBounds();
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // The first use gives this filter its own copy of the shared mesh (a new mesh when it has none), as the engine does.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) { sharedMesh = new Mesh(); sharedMesh.owner = this; }
                else if (sharedMesh.owner != this)
                {
                    Mesh copy = sharedMesh.Copy();
                    copy.name = sharedMesh.name + " Instance";
                    copy.owner = this;
                    sharedMesh = copy;
                }
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }
}

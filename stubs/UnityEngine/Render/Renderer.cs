// Stand-in for the game engine (UnityEngine): Renderer and its kinds (values held, bounds computed, nothing drawn).
using System;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        MaterialPropertyBlock block;
        public bool enabled = true;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public bool receiveShadows = true;
        public int sortingOrder;

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { Material[] m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; m[0] = value; mats = m; }
        }

        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }

        // The first use gives this renderer its own copy of the shared material, as the engine does.
        public Material material
        {
            get { return mats.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; }
        }

        Material Own(int i)
        {
            Material m = mats[i];
            if (m == null || m.owner == this) return m;
            var copy = new Material(m);
            copy.name = m.name + " (Instance)";
            copy.owner = this;
            var all = (Material[])mats.Clone();
            all[i] = copy;
            mats = all;
            return copy;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { block = null; return; }
            block = new MaterialPropertyBlock();
            properties.sheet.CopyTo(block.sheet);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            if (block != null) block.sheet.CopyTo(dest.sheet);
            else dest.sheet.values.Clear();
        }

        // Bounds in this object's local space; the kinds of renderer say what they cover.
        internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

        // The world-space box around the local bounds' eight corners.
        public virtual Bounds bounds { get { return Box(LocalBounds(), transform.TransformPoint); } }

        internal static Bounds Box(Bounds local, Func<Vector3, Vector3> map)
        {
            Vector3 c = local.center, e = local.extents;
            Vector3 min = Vector3.zero, max = Vector3.zero;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = map(new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z)));
                min = i == 0 ? p : Vector3.Min(min, p);
                max = i == 0 ? p : Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        // Seen when enabled, active and with its centre in the view of an active camera that draws this layer.
        public bool isVisible
        {
            // The engine sets this after a frame is drawn by testing the whole bounds against each
            // camera's view, and shadow casting and the editor's scene view count too. Here it is
            // worked out at each call from the bounds' centre alone, so a renderer partly on
            // screen with its centre outside is reported unseen.
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                Vector3 c = bounds.center;
                foreach (Camera cam in Camera.allCameras)
                {
                    if ((cam.cullingMask & (1 << gameObject.layer)) == 0) continue;
                    Vector3 v = cam.WorldToViewportPoint(c);
                    if (v.z > 0f && v.z < cam.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds LocalBounds()
        {
            MeshFilter f = GetComponent<MeshFilter>();
            return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : base.LocalBounds();
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override Bounds LocalBounds() { return sprite != null ? sprite.bounds : base.LocalBounds(); }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = { Vector3.zero, Vector3.forward };
        public bool useWorldSpace = true;
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;

        public int positionCount
        {
            get { return points.Length; }
            set { var p = new Vector3[Math.Max(0, value)]; Array.Copy(points, p, Math.Min(p.Length, points.Length)); points = p; }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            points[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.GetPosition index out of bounds!"); return Vector3.zero; }
            return points[index];
        }

        public void SetPositions(Vector3[] positions) { Array.Copy(positions, points, Math.Min(positions.Length, points.Length)); }

        internal override Bounds LocalBounds()
        {
            if (points.Length == 0) return base.LocalBounds();
            Vector3 min = points[0], max = points[0];
            foreach (Vector3 p in points) { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Line width is not counted: the box holds only the points, where the engine's bounds also
        /// take in the width of the drawn line.
        /// </summary>
        public override Bounds bounds { get { return useWorldSpace ? LocalBounds() : base.bounds; } }
    }
}

// Stand-in for the game engine (UnityEngine): Shader, Material and MaterialPropertyBlock (property values held by id).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly HashSet<string> keywords = new HashSet<string>();

        public Shader() { }

        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader here: one not seen before is made, named and kept, so the
            // same name returns the same object. Unity returns null for a shader it cannot find.
            if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
            return s;
        }

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                int id;
                if (!ids.TryGetValue(name, out id)) { id = ids.Count + 1; ids[name] = id; }
                return id;
            }
        }

        public static void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    // Values by property id, shared by Material and MaterialPropertyBlock. Colours and vectors are kept as Vector4.
    internal sealed class PropertySheet
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();

        internal void Set(int id, object value) { values[id] = value; }

        internal T Get<T>(int id)
        {
            object v;
            return values.TryGetValue(id, out v) && v is T ? (T)v : default(T);
        }

        internal void CopyTo(PropertySheet other)
        {
            other.values.Clear();
            foreach (var kv in values) other.values[kv.Key] = kv.Value;
        }
    }

    public class Material : Object
    {
        static readonly int colorId = Shader.PropertyToID("_Color");
        static readonly int mainTexId = Shader.PropertyToID("_MainTex");
        static readonly int mainTexStId = Shader.PropertyToID("_MainTex_ST");

        internal readonly PropertySheet sheet = new PropertySheet();
        readonly HashSet<string> keywords = new HashSet<string>();
        internal Renderer owner;
        int queue = -1;
        public Shader shader;

        public Material() { SetColor(colorId, Color.white); }
        public Material(Shader shader) : this() { this.shader = shader; }
        public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }

        public Color color { get { return GetColor(colorId); } set { SetColor(colorId, value); } }
        public Texture mainTexture { get { return GetTexture(mainTexId); } set { SetTexture(mainTexId, value); } }

        Vector4 MainTexST { get { return sheet.values.ContainsKey(mainTexStId) ? GetVector(mainTexStId) : new Vector4(1f, 1f, 0f, 0f); } }
        public Vector2 mainTextureScale
        {
            get { Vector4 st = MainTexST; return new Vector2(st.x, st.y); }
            set { Vector4 st = MainTexST; SetVector(mainTexStId, new Vector4(value.x, value.y, st.z, st.w)); }
        }
        public Vector2 mainTextureOffset
        {
            get { Vector4 st = MainTexST; return new Vector2(st.z, st.w); }
            set { Vector4 st = MainTexST; SetVector(mainTexStId, new Vector4(st.x, st.y, value.x, value.y)); }
        }

        // The Geometry queue (2000) unless set.
        public int renderQueue { get { return queue < 0 ? 2000 : queue; } set { queue = value; } }

        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// True only for ids that have been set on this material, plus _Color, which every
        /// constructor here sets or copies. Unity answers from the material's shader, whether or
        /// not a value was ever set.
        /// </summary>
        public bool HasProperty(int id) { return sheet.values.ContainsKey(id); }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int id, Color value) { sheet.Set(id, (Vector4)value); }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int id) { return sheet.Get<Vector4>(id); }
        public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
        public void SetVector(int id, Vector4 value) { sheet.Set(id, value); }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int id) { return sheet.Get<Vector4>(id); }
        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int id, float value) { sheet.Set(id, value); }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { return sheet.Get<float>(id); }
        public void SetInt(string name, int value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetInt(int id, int value) { SetFloat(id, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int id) { return (int)GetFloat(id); }
        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int id, Texture value) { sheet.Set(id, value); }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int id) { return sheet.Get<Texture>(id); }
        public void SetMatrix(string name, Matrix4x4 value) { SetMatrix(Shader.PropertyToID(name), value); }
        public void SetMatrix(int id, Matrix4x4 value) { sheet.Set(id, value); }
        public Matrix4x4 GetMatrix(string name) { return GetMatrix(Shader.PropertyToID(name)); }
        public Matrix4x4 GetMatrix(int id) { return sheet.Get<Matrix4x4>(id); }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }

        public void CopyPropertiesFromMaterial(Material source)
        {
            shader = source.shader;
            queue = source.queue;
            source.sheet.CopyTo(sheet);
            keywords.Clear();
            keywords.UnionWith(source.keywords);
        }
    }

    // Per-renderer values that a renderer takes a copy of in SetPropertyBlock.
    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertySheet sheet = new PropertySheet();

        public void SetFloat(int id, float value) { sheet.Set(id, value); }
        public float GetFloat(int id) { return sheet.Get<float>(id); }
        public void SetTexture(int id, Texture value) { sheet.Set(id, value); }
        public Texture GetTexture(int id) { return sheet.Get<Texture>(id); }
        public void SetMatrix(int id, Matrix4x4 value) { sheet.Set(id, value); }
        public Matrix4x4 GetMatrix(int id) { return sheet.Get<Matrix4x4>(id); }
    }
}

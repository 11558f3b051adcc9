// Stand-in for the game engine (UnityEngine): GameObject, a named node of the scene holding components.
// Templates (prefabs loaded from files) are GameObjects in no scene: no messages, not found by Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true, m_Template, m_DontDestroy;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Init(name, rect, false);
            if (components != null) foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name, bool rect, bool template) { Init(name, rect, template); }

        // A GameObject in no scene: it and everything put under it get no messages and are not found;
        // Instantiate of it gives a live object.
        internal static GameObject CreateTemplate(string name) { return new GameObject(name, false, true); }

        void Init(string name, bool rect, bool template)
        {
            m_Name = name;
            m_Template = template;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            s_All.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored as the layer here, while Unity only accepts layers 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws a UnityException when
        /// the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; }
        }

        // Active in the hierarchy of a scene (not under a template), not destroyed.
        internal bool Live
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; ; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                    if (t.m_Parent == null) return !t.m_GameObject.m_Template;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Messages.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return null;
            if (type == typeof(RectTransform))
            {
                if (m_Transform is RectTransform) return null;
                var rt = new RectTransform();
                m_Transform.MoveTo(rt);
                m_Transform = rt;
                m_Components[0] = rt;
                return rt;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            var mb = c as MonoBehaviour;
            if ((object)mb != null) { Cloner.FillSerialized(mb); MonoBehaviour.s_All.Add(mb); mb.Refresh(); }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // Depth first, this object first: it is always searched, as the engine documents; inactive
        // children only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(m_Transform, true, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool root, bool includeInactive, List<T> list)
        {
            if (!root && !includeInactive && !t.m_GameObject.m_ActiveSelf) return;
            foreach (Component c in t.m_GameObject.m_Components) if (c is T x) list.Add(x);
            foreach (Transform child in t.m_Children) Collect(child, false, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                T c = t.m_GameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Live) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && Messages.Find(mb.GetType(), methodName, value != null) != null)
                {
                    received = true;
                    Messages.Call(mb, methodName, value, value != null);
                }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Each object of the tree, this one and every child, gets the message with
            // DontRequireReceiver, so no error is ever logged when nothing receives it; Unity,
            // given RequireReceiver, logs an error when no object in the tree has the method.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.BroadcastMessage(methodName, parameter, options);
        }

        // By name, or by a path "a/b/c" (from a scene root when it starts with '/'); active objects only.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in s_All.ToArray())
            {
                if (go.m_Name != parts[0] || !go.Live || rooted && go.m_Transform.m_Parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.m_Transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// An undefined tag gives null here and in FindGameObjectsWithTag, unlike Unity, which
        /// throws a UnityException when the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in s_All) if (go.m_Tag == tag && go.Live) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return s_All.FindAll(go => go.m_Tag == tag && go.Live).ToArray(); }

        // Destroys this object, its children and their components (OnDisable, then OnDestroy).
        internal void DestroyTree()
        {
            var behaviours = GetComponentsInChildren<MonoBehaviour>(true);
            foreach (MonoBehaviour mb in behaviours) if (mb.m_OnEnabled && !mb.m_Destroyed) { mb.m_OnEnabled = false; Messages.Send(mb, "OnDisable"); }
            foreach (MonoBehaviour mb in behaviours) mb.SendDestroyMessages();
            if (m_Destroyed) return;
            if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
            MarkTree(m_Transform);
        }

        static void MarkTree(Transform t)
        {
            GameObject go = t.m_GameObject;
            go.m_Destroyed = true;
            s_All.Remove(go);
            foreach (Component c in go.m_Components) c.MarkDestroyed();
            foreach (Transform child in t.m_Children) MarkTree(child);
        }
    }
}

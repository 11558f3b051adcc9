// Stand-in for the game engine (UnityEngine): the object model's base class (names, ids, a destroyed
// object compares equal to null, Instantiate, Destroy at the end of the frame, FindObjectOfType).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextId;
        int m_Id = ++s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { Component c = this as Component; return (object)c != null && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { Component c = this as Component; if ((object)c != null && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        /// <summary>
        /// The flags are only stored and nothing here reads them, while Unity uses them to hide
        /// objects or keep them from being saved or unloaded.
        /// </summary>
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_Id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static implicit operator bool(Object o) { return (object)o != null && !o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        static Object Clone(Object original, Transform parent, bool pose, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if ((object)go == null && (object)comp == null)
            {
                // MemberwiseClone copies fields shallowly, so reference-type fields stay shared
                // with the original, whereas Unity builds the copy through serialization.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Id = ++s_NextId;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = Cloner.CopyTree(go ?? comp.gameObject);
            GameObject root = (GameObject)map[go ?? comp.gameObject];
            root.m_Name += "(Clone)";
            if (parent != null) root.transform.SetParentRaw(parent);
            if (pose) { root.transform.position = position; root.transform.rotation = rotation; }
            root.m_Template = false;
            Messages.RefreshTree(root);
            return (object)go != null ? root : (Object)map[comp];
        }

        static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!obj || IsAsset(obj)) return;
            s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
        {
            if (allowDestroyingAssets || !IsAsset(obj)) DestroyNow(obj);
        }

        // A template (a loaded prefab) or a part of one: the engine refuses to destroy assets.
        static bool IsAsset(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if ((object)go == null || !go.transform.root.gameObject.m_Template) return false;
            Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            return true;
        }

        // Destroys what is due: called by the loop at the end of each frame.
        internal static void RunDestroyQueue()
        {
            var due = s_DestroyQueue.FindAll(p => p.Value <= Time.s_Time + 1e-6);
            s_DestroyQueue.RemoveAll(p => p.Value <= Time.s_Time + 1e-6);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void ClearDestroyQueue() { s_DestroyQueue.Clear(); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if ((object)go != null) { go.DestroyTree(); return; }
            if ((object)comp == null) { obj.m_Destroyed = true; return; }
            if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            var mb = comp as MonoBehaviour;
            if ((object)mb != null) mb.SendDestroyMessages();
            if ((object)comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
            comp.MarkDestroyed();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Any GameObject is marked here, child or not; Unity only keeps root objects across
            // scene loads and logs a warning when given one that has a parent.
            if ((object)go != null) go.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.s_All)
            {
                if (!go.Live) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
    }
}

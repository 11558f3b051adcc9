// Stand-in for the game engine (UnityEngine): Instantiate's copy of a hierarchy. A game script's fields
// are copied as the engine serializes them (public or [SerializeField], of serializable types; the
// rest keep the values the constructor gives); the stand-ins' own component classes keep all their
// fields. References to objects inside the copied hierarchy point at the copy (also in arrays, lists,
// [Serializable] classes, and delegates bound to a copied component); other references are shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Copies src and its children into a new template (no messages yet); gives the map old -> new.
        internal static Dictionary<object, object> CopyTree(GameObject src)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component>();
            Build(src, null, map, pairs);
            foreach (Component c in pairs) CopyFields(c, map[c], c.GetType(), map);
            return map;
        }

        static void Build(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
        {
            var go = new GameObject(src.m_Name, src.m_Transform is RectTransform, parent == null);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_Transform.CopyFrom(src.m_Transform);
            if (parent != null) go.m_Transform.SetParentRaw(parent);
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                if (copy is Behaviour b) b.m_Enabled = ((Behaviour)c).m_Enabled;
                if (copy is MonoBehaviour mb) MonoBehaviour.s_All.Add(mb);
                map[c] = copy;
                pairs.Add(c);
            }
            foreach (Transform child in src.m_Transform.m_Children) Build(child.m_GameObject, go.m_Transform, map, pairs);
        }

        static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins"; }

        static bool IsSystem(Type t) { return t.Namespace != null && t.Namespace.StartsWith("System"); }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool all = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (all || Serialized(f)) f.SetValue(dst, Copy(f.GetValue(src), map));
            }
        }

        // A new script's serialized arrays, lists and [Serializable] objects are empty, not null, as
        // the engine's serializer leaves them.
        internal static void FillSerialized(object o, int depth = 0)
        {
            for (Type t = o.GetType(); depth < 7 && t != null && t != typeof(MonoBehaviour) && !IsStandIn(t) && !IsSystem(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    // Strings are skipped, so a null serialized string stays null here, while
                    // Unity's serializer gives an empty string.
                    if (!Serialized(f) || f.GetValue(o) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(string)) continue;
                    object v = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
                        : f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(f.FieldType, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(f.FieldType);
                    f.SetValue(o, v);
                    if (!(v is IList)) FillSerialized(v, depth + 1);
                }
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly) return true;
            // Element types are checked in turn, so arrays of arrays and lists of lists pass here,
            // though Unity's serializer does not store such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !IsSystem(t);
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object done;
            if (v is Object) return map.TryGetValue(v, out done) ? done : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Delegate d) return Remap(d, map);
            // An object that was already copied gives the same copy, so fields that share one
            // [Serializable] object still share one in the clone; Unity, without
            // SerializeReference, gives each field its own copy.
            if (!t.IsValueType && map.TryGetValue(v, out done)) return done;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && v is IList list)
            {
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object item in list) n.Add(Copy(item, map));
                return n;
            }
            if (t.IsGenericType && v is IDictionary dict)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                map[v] = n;
                foreach (DictionaryEntry e in dict) n[Copy(e.Key, map)] = Copy(e.Value, map);
                return n;
            }
            if (IsSystem(t) || t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
            if (!t.IsValueType && !t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly) return v;
            object copy = t.IsValueType ? v : t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = copy;
            CopyFields(v, copy, t, map);
            return copy;
        }

        // A delegate bound to a copied component is bound to the copy's component instead.
        static Delegate Remap(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                object target;
                Delegate p = part.Target is Object && map.TryGetValue(part.Target, out target) ? Delegate.CreateDelegate(part.GetType(), target, part.Method) : part;
                result = Delegate.Combine(result, p);
            }
            return result;
        }
    }
}

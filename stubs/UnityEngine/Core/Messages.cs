// Stand-in for the game engine (UnityEngine): how the engine calls a script's messages by name
// (Awake, Start, Update, ...): found by reflection at any access level, cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The method of that name on the class or a base class below MonoBehaviour: with one parameter
        // when a value is passed (else with none), or else the other form.
        internal static MethodInfo Find(Type type, string name, bool withValue)
        {
            var key = (type, name, withValue);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            found = Search(type, name, withValue ? 1 : 0) ?? Search(type, name, withValue ? 0 : 1);
            s_Cache[key] = found;
            return found;
        }

        static MethodInfo Search(Type type, string name, int count)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length == count && !m.ContainsGenericParameters) return m;
            return null;
        }

        // Calls a message; one that returns IEnumerator runs as a coroutine. Exceptions are logged.
        internal static void Send(MonoBehaviour mb, string name)
        {
            if (Find(mb.GetType(), name, false) == null) return;
            var routine = Call(mb, name, null, false) as IEnumerator;
            if (routine != null && mb.m_GameObject.Live) mb.StartCoroutine(routine);
        }

        internal static object Call(MonoBehaviour mb, string name, object value, bool withValue)
        {
            MethodInfo m = Find(mb.GetType(), name, withValue);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // After an activation or parent change: Awake/OnEnable/OnDisable down the tree, parents first.
        internal static void RefreshTree(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) mb.Refresh();
        }
    }
}

// Stand-in for the game engine (UnityEngine.Events): UnityEvent and the UnityAction delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // The listeners stand for both the scene's wiring and calls added from code; Instantiate's copy
    // keeps them (bound to the copy's components).
    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> calls;

        protected List<Delegate> Calls { get { return calls ?? (calls = new List<Delegate>()); } }

        public void RemoveAllListeners() { Calls.Clear(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Calls.Add(call); }
        public void RemoveListener(UnityAction call) { Calls.Remove(call); }

        public void Invoke()
        {
            foreach (var call in Calls.ToArray()) ((UnityAction)call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in Calls.ToArray()) ((UnityAction<T0>)call)(arg0);
        }
    }
}

// Stand-in for the game engine (UnityEngine): MonoBehaviour, the base of the game's scripts, with its
// message state (Awake, OnEnable, Start, OnDisable, OnDestroy), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();
        internal bool m_Awoken, m_OnEnabled, m_Started;

        internal override void OnEnabledChanged() { Refresh(); }

        // Awake once when the object is first live (active and in a scene); OnEnable/OnDisable as
        // "enabled and live" changes; coroutines end when the object stops being live.
        internal void Refresh()
        {
            if (m_Destroyed || (object)m_GameObject == null) return;
            bool live = m_GameObject.Live;
            if (live && !m_Awoken)
            {
                m_Awoken = true;
                Messages.Send(this, "Awake");
                if (m_Destroyed) return;
                live = m_GameObject.Live;
            }
            bool on = live && m_Enabled;
            if (on != m_OnEnabled) { m_OnEnabled = on; Messages.Send(this, on ? "OnEnable" : "OnDisable"); }
            if (!live) Coroutine.StopAll(this, null);
        }

        internal void SendDestroyMessages()
        {
            if (m_Destroyed) return;
            if (m_OnEnabled) { m_OnEnabled = false; Messages.Send(this, "OnDisable"); }
            Coroutine.StopAll(this, null);
            if (m_Awoken) Messages.Send(this, "OnDestroy");
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            s_All.Remove(this);
            Coroutine.StopAll(this, null);
            s_Invokes.RemoveAll(i => i.owner == (object)this);
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var routine = Messages.Call(this, methodName, value, value != null) as IEnumerator;
            if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Coroutine.StopAll(this, c => c.m_MethodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) Coroutine.StopAll(this, c => c.m_Routine == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutine.StopAll(this, c => c == routine); }
        public void StopAllCoroutines() { Coroutine.StopAll(this, null); }

        class Invocation { public MonoBehaviour owner; public string name; public double at; public float repeat; }
        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            s_Invokes.Add(new Invocation { owner = this, name = methodName, at = Time.s_Time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { s_Invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { s_Invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName); }
        public bool IsInvoking(string methodName) { return s_Invokes.Exists(i => i.owner == (object)this && i.name == methodName); }

        // Runs the invokes that are due (the loop's Invoke step).
        internal static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (i.at > Time.s_Time + 1e-6 || !s_Invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat; else s_Invokes.Remove(i);
                // A method name the class lacks is skipped without any message here, whereas Unity
                // logs an error that the invoked method couldn't be called.
                if (i.owner) Messages.Call(i.owner, i.name, null, false);
            }
        }

        internal static void ClearInvokes() { s_Invokes.Clear(); }
    }
}

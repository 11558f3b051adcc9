// Stand-in for the game engine (UnityEngine): coroutines and what they can wait for. A coroutine runs
// at once to its first yield, then resumes in the loop's phase that its yield asks for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        internal int m_Scene = -1;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Fixed, EndOfFrame, Other }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static int s_Pass;

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        Wait m_Wait;
        int m_Since;
        double m_Until;
        AsyncOperation m_Operation;
        bool m_Done;

        Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.m_GameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            s_Running.Add(c);
            c.Step();
            return c;
        }

        internal static void StopAll(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (c.m_Owner == (object)owner && (match == null || match(c))) { c.m_Done = true; s_Running.Remove(c); }
        }

        internal static void Clear() { s_Running.Clear(); }

        // Resumes the coroutines waiting for this phase: Frame (after Update: null, WaitForSeconds, a
        // custom instruction, an AsyncOperation), Fixed (after each FixedUpdate) or EndOfFrame.
        internal static void RunPhase(Wait phase)
        {
            int pass = ++s_Pass;
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done || c.m_Wait != phase) continue;
                if (phase == Wait.Frame)
                {
                    if (c.m_Since >= Time.frameCount || Time.s_Time + 1e-5 < c.m_Until) continue;
                    if (c.m_Operation != null && !c.m_Operation.isDone) continue;
                }
                else if (c.m_Since >= pass) continue;
                c.Step();
            }
        }

        void Step()
        {
            m_Wait = Wait.None;
            m_Operation = null;
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Finish(); return; }
                    continue;
                }
                if (Schedule(top.Current)) return;
            }
        }

        // True when the coroutine now waits; false to go on at once.
        bool Schedule(object y)
        {
            m_Until = 0;
            if (y is WaitForFixedUpdate) { m_Wait = Wait.Fixed; m_Since = s_Pass; return true; }
            if (y is WaitForEndOfFrame) { m_Wait = Wait.EndOfFrame; m_Since = s_Pass; return true; }
            var other = y as Coroutine;
            if (other != null)
            {
                if (other.m_Done) return false;
                m_Wait = Wait.Other;
                other.m_Waiters.Add(this);
                return true;
            }
            var nested = y as IEnumerator;
            if (nested != null) { m_Stack.Push(nested); return false; }
            m_Wait = Wait.Frame;
            m_Since = Time.frameCount;
            if (y is WaitForSeconds w) m_Until = Time.s_Time + w.m_Seconds;
            m_Operation = y as AsyncOperation;
            return true;
        }

        void Finish()
        {
            m_Done = true;
            s_Running.Remove(this);
            foreach (Coroutine w in m_Waiters) if (!w.m_Done && w.m_Wait == Wait.Other) w.Step();
            m_Waiters.Clear();
        }
    }
}

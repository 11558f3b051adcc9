// Stand-in for the game engine's player (UnityEngine): the host loop that runs the scene's
// objects frame by frame. Other stand-ins hand work to it through these hooks.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static partial class Player
    {
        static readonly List<Action> frameHooks = new List<Action>();
        static readonly List<Action> fixedHooks = new List<Action>();
        static readonly List<KeyValuePair<Task, Action>> pending = new List<KeyValuePair<Task, Action>>();

        // Called once a frame, after Update and before LateUpdate (DOTween's update).
        public static void AddFrameHook(Action hook) { frameHooks.Add(hook); }

        // Called after each fixed step, after FixedUpdate (the physics stand-in's contacts).
        public static void AddFixedHook(Action hook) { fixedHooks.Add(hook); }

        // Work in flight (a request): the loop waits for it, bounded, before the next frame,
        // then runs onDone on the loop.
        public static void Track(Task task, Action onDone)
        {
            lock (pending) pending.Add(new KeyValuePair<Task, Action>(task, onDone));
        }

        internal static void RunFrameHooks()
        {
            foreach (var hook in frameHooks.ToArray()) try { hook(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void RunFixedHooks()
        {
            foreach (var hook in fixedHooks.ToArray()) try { hook(); } catch (Exception e) { Debug.LogException(e); }
        }

        // Waits for the tracked work (at most timeoutMs in all) and runs the callbacks of what finished.
        internal static void DrainPending(int timeoutMs = 30000)
        {
            List<KeyValuePair<Task, Action>> now;
            lock (pending) { now = new List<KeyValuePair<Task, Action>>(pending); pending.Clear(); }
            if (now.Count == 0) return;
            var tasks = now.ConvertAll(p => p.Key).ToArray();
            try { Task.WaitAll(tasks, timeoutMs); } catch (AggregateException) { }
            foreach (var p in now)
            {
                if (!p.Key.IsCompleted) { lock (pending) pending.Add(p); continue; }
                try { p.Value?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

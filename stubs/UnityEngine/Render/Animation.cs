// Stand-in for the game engine (UnityEngine): legacy Animation and AnimationClip (curves written to bound properties each frame, events sent by name), Animator.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        class Binding { public string path, property; public Type type; public AnimationCurve curve; }

        readonly List<Binding> bindings = new List<Binding>();
        readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public bool legacy;
        public WrapMode wrapMode;

        public float length
        {
            get { float l = 0f; foreach (Binding b in bindings) if (b.curve.length > 0) l = Math.Max(l, b.curve[b.curve.length - 1].time); return l; }
        }

        // The clip keeps its own copy of the curve; a null curve removes the binding.
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            relativePath = relativePath ?? "";
            bindings.RemoveAll(b => b.path == relativePath && b.type == type && b.property == propertyName);
            if (curve != null) bindings.Add(new Binding { path = relativePath, type = type, property = propertyName, curve = new AnimationCurve(curve.keys) });
        }

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }

        // Sends go the events that the clip passed going from time from to time to (after a wrap: past from, or up to to).
        internal void SendEvents(GameObject go, float from, float to)
        {
            foreach (AnimationEvent e in events.ToArray())
                if (to >= from ? e.time > from && e.time <= to : e.time > from || e.time <= to) go.SendMessage(e.functionName);
        }

        // Writes every curve's value at time to the property it is bound to under go ("" = go itself).
        public void SampleAnimation(GameObject go, float time)
        {
            Dictionary<Transform, Channels> poses = new Dictionary<Transform, Channels>();
            foreach (Binding b in bindings.ToArray())
            {
                Transform t = b.path.Length == 0 ? go.transform : go.transform.Find(b.path);
                if (t == null) continue;
                float v = b.curve.Evaluate(time);
                if (b.type == typeof(Transform))
                {
                    Channels ch;
                    if (!poses.TryGetValue(t, out ch)) poses[t] = ch = new Channels(t);
                    ch.Set(b.property, v);
                }
                else SetMember(t, b.type, b.property, v);
            }
            foreach (var p in poses) p.Value.Apply(p.Key);
        }

        // A transform's local position, euler angles, scale and rotation, by the engine's property names.
        class Channels
        {
            Vector3 pos, euler, scale;
            Quaternion rot;
            int set;

            public Channels(Transform t) { pos = t.localPosition; euler = t.localEulerAngles; scale = t.localScale; rot = t.localRotation; }

            public void Set(string property, float v)
            {
                int dot = property.LastIndexOf('.');
                int i = dot < 0 || dot + 2 != property.Length ? -1 : "xyzw".IndexOf(property[dot + 1]);
                if (i < 0) return;
                switch (property.Substring(0, dot))
                {
                    case "localPosition": case "m_LocalPosition": if (i < 3) { pos[i] = v; set |= 1; } break;
                    case "localEulerAngles": case "localEulerAnglesRaw": case "localEulerAnglesBaked": case "m_LocalEulerAngles":
                        if (i < 3) { euler[i] = v; set |= 2; } break;
                    case "localScale": case "m_LocalScale": if (i < 3) { scale[i] = v; set |= 4; } break;
                    case "localRotation": case "m_LocalRotation":
                        if (i == 0) rot.x = v; else if (i == 1) rot.y = v; else if (i == 2) rot.z = v; else rot.w = v;
                        set |= 8; break;
                }
            }

            public void Apply(Transform t)
            {
                if ((set & 1) != 0) t.localPosition = pos;
                if ((set & 2) != 0) t.localEulerAngles = euler;
                if ((set & 4) != 0) t.localScale = scale;
                if ((set & 8) != 0) t.localRotation = rot.normalized;
            }
        }

        static readonly Dictionary<string, MemberInfo> members = new Dictionary<string, MemberInfo>();

        // A float, int or bool field or property of the component of that type on t.
        static void SetMember(Transform t, Type type, string name, float v)
        {
            Component target = null;
            foreach (Component c in t.GetComponents<Component>()) if (type.IsInstanceOfType(c)) { target = c; break; }
            if (target == null) return;
            MemberInfo m;
            string key = type.FullName + ":" + name;
            if (!members.TryGetValue(key, out m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                for (Type k = type; k != null && m == null; k = k.BaseType)
                    m = (MemberInfo)k.GetField(name, flags | BindingFlags.DeclaredOnly) ?? k.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                members[key] = m;
            }
            FieldInfo f = m as FieldInfo;
            PropertyInfo p = m as PropertyInfo;
            Type vt = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
            object value = vt == typeof(float) ? (object)v : vt == typeof(int) ? (object)(int)Math.Round(v) : vt == typeof(bool) ? (object)(v != 0f) : null;
            if (value == null) return;
            if (f != null) f.SetValue(target, value); else p.SetValue(target, value);
        }
    }

    public class Animation : Behaviour
    {
        class State { public string name; public AnimationClip clip; public WrapMode wrapMode; public float time, sampled; public bool playing, started; }

        static readonly List<Animation> running = new List<Animation>();

        static readonly List<Animation> all = new List<Animation>();

        static readonly List<KeyValuePair<Animation, object>> unstarted = new List<KeyValuePair<Animation, object>>();

        static Animation() { Player.AddFrameHook(Tick); }

        List<State> states = new List<State>();
        WrapMode m_WrapMode;
        // Instantiate copies this field, so a copy holds its original's token, not the one it was made with.
        object m_Token = new object();
        // What the loop last saw: 0 nothing yet, 1 not live (inactive or disabled), 2 live.
        int m_Seen;

        public Animation() { unstarted.Add(new KeyValuePair<Animation, object>(this, m_Token)); all.Add(this); }

        public AnimationClip clip;
        public bool playAutomatically = true, animatePhysics;

        // Also sets the wrap mode of every state already added; a state added later takes its clip's, or else this.
        public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; foreach (State s in states) s.wrapMode = value; } }

        public bool isPlaying { get { foreach (State s in states) if (s.playing) return true; return false; } }

        public bool IsPlaying(string name) { State s = Find(name); return s != null && s.playing; }

        // A clip added under a name that is taken replaces that state.
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) throw new NullReferenceException("AddClip: clip is null");
            State old = Find(newName);
            if (old != null) states.Remove(old);
            states.Add(new State { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : m_WrapMode });
        }

        public AnimationClip GetClip(string name) { State s = Find(name); return s != null ? s.clip : null; }

        // Plays the default clip.
        public bool Play()
        {
            if (clip == null) return false;
            foreach (State s in states) if (s.clip == clip) return Play(s.name);
            AddClip(clip, clip.name);
            return Play(clip.name);
        }

        // Starts the state from where it stands and stops (rewinds) every other one.
        public bool Play(string animation)
        {
            State s = Find(animation);
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (State o in states) if (o != s) { o.playing = false; o.time = 0f; }
            if (!s.playing) { s.playing = true; s.started = true; }
            if (!running.Contains(this)) running.Add(this);
            return true;
        }

        public void Stop() { foreach (State s in states) { s.playing = false; s.time = 0f; } }

        State Find(string name) { foreach (State s in states) if (s.name == name) return s; return null; }

        // Each frame: advance every playing state by the frame's time, honour its wrap mode and write its curves.
        static void Tick()
        {
            // A copy made by Instantiate is not playing; once live it plays its default clip when
            // playAutomatically is set, as the engine does when the component starts.
            for (int i = unstarted.Count - 1; i >= 0; i--)
            {
                Animation a = unstarted[i].Key;
                object token = unstarted[i].Value;
                if (a && (object)a.m_GameObject != null && !a.m_GameObject.Live) continue;
                unstarted.RemoveAt(i);
                if (!a || (object)a.m_GameObject == null || ReferenceEquals(a.m_Token, token)) continue;
                a.Stop();
                if (a.playAutomatically && a.clip != null && a.enabled) a.Play();
                a.m_Seen = 2;
            }
            // One seen inactive or disabled that is live again plays its default clip from the start, as the
            // engine does when it is enabled.
            for (int i = all.Count - 1; i >= 0; i--)
            {
                Animation a = all[i];
                if (!a) { all.RemoveAt(i); continue; }
                if ((object)a.m_GameObject == null) continue;
                bool live = a.enabled && a.m_GameObject.Live;
                if (live && a.m_Seen == 1 && a.playAutomatically && a.clip != null) { a.Stop(); a.Play(); }
                a.m_Seen = live ? 2 : 1;
            }
            for (int i = running.Count - 1; i >= 0; i--)
            {
                Animation a = running[i];
                if (a == null || !a.isPlaying) running.RemoveAt(i);
                else if (a.enabled && a.gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
            }
        }

        void Advance(float dt)
        {
            foreach (State s in states.ToArray())
            {
                if (!s.playing) continue;
                float from = s.started ? -1f : s.sampled;
                if (s.started) s.started = false; else s.time += dt;
                float len = s.clip.length, t = s.time;
                bool end = false;
                switch (s.wrapMode)
                {
                    case WrapMode.Loop: t = len > 0f ? Mathf.Repeat(t, len) : 0f; break;
                    case WrapMode.PingPong: t = len > 0f ? Mathf.PingPong(t, len) : 0f; break;
                    case WrapMode.ClampForever: t = Math.Min(t, len); break;
                    default: if (t >= len) { t = len; end = true; } break;
                }
                s.clip.SampleAnimation(gameObject, t);
                s.sampled = t;
                s.clip.SendEvents(gameObject, from, t);
                if (end) { s.playing = false; s.time = 0f; }
            }
        }
    }

    public class Animator : Behaviour
    {
        int m_State;

        public void Play(int stateNameHash) { m_State = stateNameHash; }
    }
}

// Stand-in for DOTween (DG.Tweening): the DOTween and DOVirtual statics and the per-frame update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        /// <summary>
        /// Takes no settings and returns nothing here; DOTween's Init takes recycling, safe-mode
        /// and logging options and returns an object for more settings.
        /// </summary>
        public static void Init() { Hook(); }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Player.AddFrameHook(Update);
        }

        internal static void Add(Tween t)
        {
            Hook();
            tweens.Add(t);
        }

        // Tweens made during this update (in callbacks) start on the next frame.
        static void Update()
        {
            float dt = Time.deltaTime, unscaled = Time.unscaledDeltaTime;
            foreach (var t in tweens.ToArray()) t.Step(t.ignoreTimeScale ? unscaled : dt);
            tweens.RemoveAll(t => !t.active);
        }

        static int ForEach(object targetOrId, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                // Matches only the tween's target; DOTween also matches the id given with SetId,
                // which tweens in this stub do not have.
                if (!t.active || (targetOrId != null && !Equals(t.target, targetOrId))) continue;
                action(t);
                n++;
            }
            return n;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, t =>
            {
                float s = getter(), c = t.isRelative ? endValue : endValue - s;
                return p => setter(s + c * t.Eval(p));
            });
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, t =>
            {
                int s = getter(), c = t.isRelative ? endValue : endValue - s;
                return p => setter((int)Math.Round(s + c * t.Eval(p)));
            });
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new Tweener(null, duration, t =>
            {
                Color s = getter(), e = endValue;
                if (t.isRelative) e = new Color(s.r + e.r, s.g + e.g, s.b + e.b, s.a + e.a);
                return p =>
                {
                    float f = t.Eval(p);
                    setter(new Color(s.r + (e.r - s.r) * f, s.g + (e.g - s.g) * f, s.b + (e.b - s.b) * f, s.a + (e.a - s.a) * f));
                };
            });
        }

        // Only the alpha moves; the colour's other channels are read again at each write.
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration);
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return targetOrId == null ? 0 : ForEach(targetOrId, t => t.DoKill(complete));
        }

        public static int KillAll(bool complete = false) { return ForEach(null, t => t.DoKill(complete)); }

        public static int Pause(object targetOrId)
        {
            return targetOrId == null ? 0 : ForEach(targetOrId, t => t.playing = false);
        }
    }

    public static class DOVirtual
    {
        // Runs on unscaled time unless told otherwise, as DOTween's does.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(null, delay, null) { onStepComplete = callback, ignoreTimeScale = ignoreTimeScale };
        }
    }
}

// Stand-in for DOTween (DG.Tweening): the tween object, its clock, loops, eases and callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // Families in threes (In, Out, InOut) after Linear; Tween.EaseValue relies on this order.
    public enum Ease
    {
        /// <summary>
        /// Linear is 0 here, while DOTween's Ease begins with Unset, so Linear is 1 there. The
        /// Elastic, Back, Bounce and Flash families are also absent.
        /// </summary>
        Linear,
        InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc
    }

    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum ScrambleMode { None, Custom }

    public class Tween
    {
        internal object target;
        internal bool active = true, playing = true, started, complete, isRelative, ignoreTimeScale;
        internal float duration, delay, elapsedDelay, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal AnimationCurve curve;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;
        // Reads the start values when the tween starts (after its delay) and returns the writer,
        // which takes the raw position in the current loop (0..1, already mirrored on a yoyo's way back).
        internal Func<Tween, Action<float>> plug;
        Action<float> write;

        internal Tween(object target, float duration, Func<Tween, Action<float>> plug)
        {
            this.target = target;
            this.duration = duration;
            this.plug = plug;
            DOTween.Add(this);
        }

        internal float Eval(float p)
        {
            if (curve == null) return EaseValue(ease, p);
            float end = curve.length > 0 ? curve[curve.length - 1].time : 1f;
            return curve.Evaluate(p * end);
        }

        internal static float EaseValue(Ease e, float x)
        {
            if (x <= 0f) return 0f;
            if (x >= 1f) return 1f;
            if (e == Ease.Linear) return x;
            int family = ((int)e - 1) / 3, kind = ((int)e - 1) % 3;
            if (kind == 0) return EaseIn(family, x);
            if (kind == 1) return 1f - EaseIn(family, 1f - x);
            return x < 0.5f ? EaseIn(family, 2f * x) / 2f : 1f - EaseIn(family, 2f - 2f * x) / 2f;
        }

        static float EaseIn(int family, float x)
        {
            switch (family)
            {
                case 0: return 1f - (float)Math.Cos(x * Math.PI / 2);
                case 5: return (float)Math.Pow(2, 10 * (x - 1));
                case 6: return 1f - (float)Math.Sqrt(1 - x * x);
                default: return (float)Math.Pow(x, family + 1);
            }
        }

        bool Call(TweenCallback callback)
        {
            if (callback == null) return active;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("An error inside a tween callback was taken care of: " + e); }
            return active;
        }

        // A tween whose target object was destroyed, or whose target throws, is killed (DOTween's safe mode).
        bool Write(float p)
        {
            if (target is UnityEngine.Object obj && obj == null) { DoKill(false); return false; }
            try { write?.Invoke(p); return true; }
            catch (Exception e) { Debug.LogWarning("A tween's target failed, so the tween was killed: " + e.Message); }
            DoKill(false);
            return false;
        }

        void Startup()
        {
            started = true;
            if (plug != null) write = plug(this);
        }

        float LoopPosition(int loop, float p) { return loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p; }

        internal void Step(float dt)
        {
            if (!active || !playing || complete) return;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
            }
            if (!started)
            {
                Startup();
                if (!Call(onStart)) return;
            }
            position += dt;
            int steps = 0;
            if (duration <= 0f)
            {
                steps = loops < 0 ? 1 : loops - completedLoops;
                completedLoops += steps;
                position = 0f;
            }
            else
            {
                while (position >= duration && (loops < 0 || completedLoops < loops))
                {
                    position -= duration;
                    completedLoops++;
                    steps++;
                }
            }
            complete = loops >= 0 && completedLoops >= loops;
            float p = complete ? LoopPosition(loops - 1, 1f)
                : duration <= 0f ? LoopPosition(completedLoops - 1, 1f) : LoopPosition(completedLoops, position / duration);
            if (!Write(p) || !Call(onUpdate)) return;
            for (int i = 0; i < steps; i++) if (!Call(onStepComplete)) return;
            // A completed tween is always killed here; DOTween keeps it after SetAutoKill(false),
            // which this stub does not offer.
            if (complete && Call(onComplete)) DoKill(false);
        }

        // Goes to the end (not for infinite loops), calling OnUpdate and OnComplete, then kills.
        internal void DoKill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && !complete && loops >= 0)
            {
                if (!started) Startup();
                completedLoops = loops;
                complete = true;
                if (!Write(LoopPosition(loops - 1, 1f)) || !Call(onUpdate) || !Call(onComplete)) return;
            }
            if (!active) return;
            active = false;
            Call(onKill);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Tween, Action<float>> plug) : base(target, duration, plug) { }
    }
}

// Namespaces that src imports and never uses; a namespace exists only through a type.
namespace DG.Tweening.Core.Enums { internal static class Imported { } }
namespace DG.Tweening.Plugins.Options { internal static class Imported { } }

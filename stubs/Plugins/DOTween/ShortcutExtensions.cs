// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on engine objects. Each tween's target
// is the object it was called on, so DOTween.Kill(target) and DOKill find it.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }

        static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, t =>
            {
                float s = get(), c = t.isRelative ? endValue : endValue - s;
                return p => set(Snap(s + c * t.Eval(p), snapping));
            });
        }

        static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping)
        {
            return new Tweener(target, duration, t =>
            {
                Vector3 s = get(), c = t.isRelative ? endValue : endValue - s;
                return p =>
                {
                    Vector3 v = s + c * t.Eval(p);
                    set(new Vector3(Snap(v.x, snapping), Snap(v.y, snapping), Snap(v.z, snapping)));
                };
            });
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, v => { Color c = target.color; c.a = v; target.color = c; }, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration);
        }

        // The end text is revealed from the left; the rest shows scramble characters, or else what
        // is left of the start text.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // richTextEnabled is ignored here, so rich-text tags are revealed one character at a
            // time; DOTween keeps such tags whole while revealing when it is true.
            return new Tweener(target, duration, t =>
            {
                string s = target.text ?? "", e = endValue ?? "";
                bool scramble = scrambleMode != ScrambleMode.None && !string.IsNullOrEmpty(scrambleChars);
                return p =>
                {
                    float f = t.Eval(p);
                    int n = Mathf.Clamp((int)Math.Round(e.Length * f), 0, e.Length);
                    var sb = new StringBuilder(e, 0, n, e.Length);
                    if (scramble) for (int i = n; i < e.Length; i++) sb.Append(scrambleChars[random.Next(scrambleChars.Length)]);
                    else if (n < s.Length) sb.Append(s, n, Math.Min(s.Length - n, (int)Math.Round(s.Length * (1f - f))));
                    target.text = sb.ToString();
                };
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.anchoredPosition.x,
                v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.anchoredPosition.y,
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, snapping);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, v =>
            {
                Vector3 l = target.localPosition;
                target.localPosition = new Vector3(l.x, v, l.z);
            }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.z, v =>
            {
                Vector3 l = target.localPosition;
                target.localPosition = new Vector3(l.x, l.y, v);
            }, endValue, duration, snapping);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, v =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(v, s.y, s.z);
            }, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, v =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, v, s.z);
            }, endValue, duration);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.z, v =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, s.y, v);
            }, endValue, duration);
        }

        // Fast: to the given angles, each axis the short way round. LocalAxisAdd: adds the angles
        // about the object's own axes.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, t =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                {
                    Quaternion start = target.localRotation;
                    return p => target.localRotation = start * Quaternion.Euler(endValue * t.Eval(p));
                }
                Vector3 s = target.localEulerAngles, c = endValue;
                if (!t.isRelative) c = new Vector3(Shortest(c.x - s.x), Shortest(c.y - s.y), Shortest(c.z - s.z));
                return p => target.localRotation = Quaternion.Euler(s + c * t.Eval(p));
            });
        }

        static float Shortest(float d)
        {
            d %= 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        // Swings the scale about its start: out by punch, back past the start by elasticity, each
        // swing weaker and longer than the one before, ending at the start (vibrato swings a second).
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new Tweener(target, duration, t =>
            {
                Vector3 s = target.localScale;
                int n = Math.Max(2, (int)(vibrato * duration));
                var points = new Vector3[n + 1];
                var ends = new float[n + 1];
                float total = n * (n + 1) / 2f, bounce = Mathf.Clamp01(elasticity);
                for (int i = 0; i < n; i++)
                {
                    float f = i == n - 1 ? 0f : (1f - (float)i / n) * (i % 2 == 1 ? -bounce : 1f);
                    points[i + 1] = punch * f;
                    ends[i + 1] = ends[i] + (i + 1) / total;
                }
                return p =>
                {
                    int i = 1;
                    while (i < n && p > ends[i]) i++;
                    float seg = (p - ends[i - 1]) / (ends[i] - ends[i - 1]);
                    target.localScale = p >= 1f ? s : s + points[i - 1] + (points[i] - points[i - 1]) * t.Eval(seg);
                };
            });
        }
    }
}

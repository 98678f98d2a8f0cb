// Stand-in for DOTween (DG.Tweening): tweens and sequences that really interpolate, with the eases
// the game names, advanced by the host's player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public enum Ease { Linear, OutQuad, InBack, OutBack, InBounce, OutElastic, InOutElastic }
    public enum RotateMode { Fast }
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public class Tween {
        internal float duration, elapsed;
        internal int loops = 1, completedLoops;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, killed, owned, started;
        internal Action begin;
        internal Action<float> render;
        internal TweenCallback onComplete;

        /// <summary>
        /// Only flags the tween, which stops and leaves the list at the next update; unlike
        /// DOTween's Kill, there is no option to complete it first.
        /// </summary>
        public void Kill() => killed = true;

        // The start value is taken when the tween first runs.
        internal virtual void Goto(float t) {
            if (!started) { started = true; begin?.Invoke(); }
            render(DOTween.Evaluate(ease, duration > 0 ? t / duration : 1));
        }

        internal bool Update(float dt) {
            if (killed) return false;
            if (!playing) return true;
            elapsed += dt;
            while (elapsed >= duration) {
                Goto(duration);
                if (duration <= 0 || loops >= 0 && ++completedLoops >= loops) {
                    onComplete?.Invoke();
                    return false;
                }
                elapsed -= duration;
            }
            Goto(elapsed);
            return true;
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        public Sequence Append(Tween t) {
            t.owned = true;
            items.Add((duration, t));
            duration += t.duration;
            return this;
        }

        public Sequence AppendInterval(float interval) {
            duration += Math.Max(0, interval);
            return this;
        }

        /// <summary>
        /// The sequence's own ease is never used here, so SetEase on a Sequence changes nothing in
        /// this stub, unlike DOTween, which eases the whole timeline; each nested tween keeps its
        /// own ease.
        /// </summary>
        internal override void Goto(float t) {
            foreach (var (at, tween) in items.Where(i => t >= i.at)) tween.Goto(Math.Min(t - at, tween.duration));
        }
    }

    public static class DOTween {
        static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() {
            var s = new Sequence { ease = Ease.Linear };
            tweens.Add(s);
            return s;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(() => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);

        // angles: each axis turns the shortest way, as RotateMode.Fast.
        internal static Tweener Make(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool angles = false) {
            Vector3 from = Vector3.zero, to = end;
            var t = new Tweener { duration = duration };
            t.begin = () => {
                from = get();
                if (angles) to = from + new Vector3(Delta(from.x, end.x), Delta(from.y, end.y), Delta(from.z, end.z));
            };
            t.render = k => set(Vector3.LerpUnclamped(from, to, k));
            tweens.Add(t);
            return t;
        }

        static float Delta(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        internal static void Update(float dt) {
            foreach (Tween t in tweens.ToList()) {
                if (t.owned || !t.Update(dt)) tweens.Remove(t);
            }
        }

        internal static void KillAll() => tweens.Clear();

        internal static float Evaluate(Ease ease, float t) {
            const float c1 = 1.70158f, c3 = c1 + 1;
            float u = t - 1;
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * u * u * u + c1 * u * u;
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutElastic: return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
                case Ease.InOutElastic:
                    if (t <= 0 || t >= 1) return t;
                    double s = Math.Sin((20 * t - 11.125) * 2 * Math.PI / 4.5);
                    return (float)(t < 0.5 ? -Math.Pow(2, 20 * t - 10) * s / 2 : Math.Pow(2, -20 * t + 10) * s / 2 + 1);
                default: return t * (2 - t);
            }
        }

        static float OutBounce(float t) {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    public static class TweenExtensions {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.Make(() => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Make(() => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, true);
        /// <summary>
        /// Turns the local rotation, the same as DOLocalRotate, unlike DOTween's DORotate, which
        /// tweens the world rotation.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            t.DOLocalRotate(endValue, duration, mode);
        public static Tweener DOValue(this Slider s, float endValue, float duration) => DOTween.To(() => s.value, v => s.value = v, endValue, duration);
        public static Tweener DOFillAmount(this Image i, float endValue, float duration) => DOTween.To(() => i.fillAmount, v => i.fillAmount = v, endValue, duration);
    }
}

// Replacement for the DOTween library: a small working stand-in with only the members that the
// game calls. Tweens advance every frame by the frame's time, from an updater object that loads
// keep, read their start value when they start, and call OnUpdate after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InOutCubic,
        InOutQuad,
    }

    public enum LoopType
    {
        Yoyo,
    }

    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal bool yoyo;
        internal bool started;
        internal bool done;
        internal Ease ease;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        // Kill(true) jumps to the end and completes.
        public void Kill(bool complete = false)
        {
            if (complete && !done)
            {
                Goto(duration * loops);
            }
            done = true;
        }

        internal void Goto(float time)
        {
            if (done)
            {
                return;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed = Math.Min(time, duration * loops);
            int loop = duration > 0 ? Math.Min((int)(elapsed / duration), loops - 1) : loops - 1;
            float p = duration > 0 ? (elapsed - loop * duration) / duration : 1;
            if (yoyo && loop % 2 == 1)
            {
                p = 1 - p;
            }
            apply(Eased(p));
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (elapsed >= duration * loops)
            {
                done = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.InOutCubic:
                    return p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow(2 - 2 * p, 3) / 2;
                case Ease.InOutQuad:
                    return p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
                default:
                    return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // DOTween reads -1 loops as endless; here a negative count makes the end time
            // negative, so the tween finishes with its end value on its first step.
            t.loops = loops;
            t.yoyo = loopType == LoopType.Yoyo;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * p));
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        public static Tween To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        static Tween Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            Tween tween = new Tween { duration = duration };
            tween.begin = () => start = getter();
            tween.apply = p => setter(lerp(start, endValue, p));
            if (updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (Tween tween in tweens.ToList())
            {
                tween.Goto(tween.elapsed + Time.deltaTime);
            }
            tweens.RemoveAll(t => t.done);
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }
}

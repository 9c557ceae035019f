// Stand-in for DOTween (DG.Tweening): a small working replacement written from its callers (tweens, DORotate, ease, loops).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InSine, OutSine, InOutSine }

    /// <summary>A timed animation: position runs 0..duration per loop; loops -1 = forever.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        bool paused, complete;
        int loop; float pos;

        public bool IsPlaying() { return !paused && !complete; }
        /// <summary>Length of the tween, all loops included unless asked otherwise (infinite loops: Infinity).</summary>
        public float Duration(bool includeLoops = true)
        {
            return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops;
        }
        /// <summary>Time along the tween; setting it applies that point at once.</summary>
        public float fullPosition { get { return loop * duration + pos; } set { Goto(value); } }
        public void Pause() { paused = true; }
        public void Play() { paused = false; }

        public void Goto(float to, bool andPlay = false)
        {
            float total = Duration();
            to = Math.Max(0f, Math.Min(to, total));
            int l = duration > 0 ? (int)Math.Min(to / duration, int.MaxValue - 1) : 0;
            float p = to - l * duration;
            complete = loops >= 0 && to >= total;
            if (complete) { l = Math.Max(loops - 1, 0); p = duration; }
            loop = l; pos = p;
            Apply(l, EaseValue(ease, duration > 0 ? Math.Min(p / duration, 1f) : 1f));
            if (andPlay) paused = false;
        }

        /// <summary>Moves time on by dt unless paused or done.</summary>
        internal void Advance(float dt) { if (IsPlaying()) Goto(fullPosition + dt); }

        /// <summary>Shows the target at loop number `loop`, eased progress `eased` (0..1) within it.</summary>
        protected abstract void Apply(int loop, float eased);

        static float EaseValue(Ease e, float x)
        {
            const float PI = (float)Math.PI;
            switch (e)
            {
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return x * (2 - x);
                case Ease.InOutQuad: return x < .5f ? 2 * x * x : -1 + (4 - 2 * x) * x;
                case Ease.InSine: return 1 - (float)Math.Cos(x * PI / 2);
                case Ease.OutSine: return (float)Math.Sin(x * PI / 2);
                case Ease.InOutSine: return (1 - (float)Math.Cos(x * PI)) / 2;
                default: return x;
            }
        }
    }

    public abstract class Tweener : Tween { }

    sealed class RotateTweener : Tweener
    {
        readonly Transform t; readonly Vector3 end; readonly RotateMode mode;
        bool started; Vector3 start; float done; // done: loops + eased progress already applied (add modes)

        internal RotateTweener(Transform t, Vector3 end, float duration, RotateMode mode)
        { this.t = t; this.end = end; this.duration = duration; this.mode = mode; }

        protected override void Apply(int loop, float eased)
        {
            if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd)
            {
                float cum = loop + eased;
                Quaternion q = Quaternion.Euler(end * (cum - done));
                done = cum;
                if (mode == RotateMode.LocalAxisAdd) t.localRotation = t.localRotation * q;
                else t.rotation = q * t.rotation;
                return;
            }
            if (!started) { started = true; start = t.eulerAngles; }
            Vector3 d = end - start;
            if (mode == RotateMode.Fast) d = new Vector3(Short(d.x), Short(d.y), Short(d.z));
            t.eulerAngles = start + d * eased;
        }

        static float Short(float a) { a = ((a % 360f) + 540f) % 360f; return a - 180f; }
    }

    /// <summary>Hidden component that advances one tween every frame.</summary>
    public sealed class DOTweenRunner : MonoBehaviour
    {
        internal Tween tween;
        void Update() { if (tween != null) tween.Advance(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Rotates t to endValue (or by it, in the add modes) over duration seconds, from the next frame.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = new RotateTweener(t, endValue, duration, mode);
            t.gameObject.AddComponent<DOTweenRunner>().tween = tw;
            return tw;
        }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
    }
}

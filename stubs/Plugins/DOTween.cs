// Stand-in for DOTween (DG.Tweening): a small working replacement written from its callers (tweens, DORotate with the add modes, linear ease, loops).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease { Linear }

    /// <summary>A timed animation: position runs 0..duration per loop; loops -1 = forever.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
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
            Apply(l, duration > 0 ? Math.Min(p / duration, 1f) : 1f);
            if (andPlay) paused = false;
        }

        /// <summary>Moves time on by dt unless paused or done.</summary>
        internal void Advance(float dt) { if (IsPlaying()) Goto(fullPosition + dt); }

        /// <summary>Shows the target at loop number `loop`, progress `eased` (0..1, linear) within it.</summary>
        protected abstract void Apply(int loop, float eased);
    }

    public abstract class Tweener : Tween { }

    sealed class RotateTweener : Tweener
    {
        readonly Transform t; readonly Vector3 end; readonly RotateMode mode;
        float done; // loops + progress already applied

        internal RotateTweener(Transform t, Vector3 end, float duration, RotateMode mode)
        { this.t = t; this.end = end; this.duration = duration; this.mode = mode; }

        /// <summary>Adds the part of endValue that this step covers, about the local or world axes.</summary>
        protected override void Apply(int loop, float eased)
        {
            float cum = loop + eased;
            Quaternion q = Quaternion.Euler(end * (cum - done));
            done = cum;
            if (mode == RotateMode.LocalAxisAdd) t.localRotation = t.localRotation * q;
            else t.rotation = q * t.rotation;
        }
    }

    /// <summary>Hidden component that advances one tween every frame.</summary>
    public sealed class DOTweenRunner : MonoBehaviour
    {
        internal Tween tween;
        void Update() { if (tween != null) tween.Advance(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Rotates t by endValue (an add mode) over duration seconds, from the next frame.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = new RotateTweener(t, endValue, duration, mode);
            t.gameObject.AddComponent<DOTweenRunner>().tween = tw;
            return tw;
        }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
    }
}

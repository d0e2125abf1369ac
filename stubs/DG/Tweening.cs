// Stand-in for the DOTween asset-store plug-in (DG.Tweening): DOScale and DOMoveY really tween
// over the duration, in scaled time, driven by a hidden runner object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed;
        internal System.Action<float> apply;
        internal bool killed;
    }

    public static class ShortcutExtensions
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, Vector3.one * endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            // Moves linearly, unlike DOTween, whose default ease is OutQuad.
            return Add(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.position.y;
            return Add(target, duration, t =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, Mathf.Lerp(start, endValue, t), p.z);
            });
        }

        static Tweener Add(Transform target, float duration, System.Action<float> apply)
        {
            // Kills every earlier tween on this transform, even one animating another property;
            // DOTween doesn't do that on its own.
            foreach (var old in tweens) if (old.target == target) old.killed = true;
            var tw = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tw);
            if (!Object.FindObjectOfType<TweenRunner>()) new GameObject("[DOTween]").AddComponent<TweenRunner>();
            if (duration <= 0) Step(tw, 0);
            return tw;
        }

        internal static void Update(float dt)
        {
            foreach (var tw in tweens.ToArray()) Step(tw, dt);
            tweens.RemoveAll(t => t.killed);
        }

        static void Step(Tweener tw, float dt)
        {
            if (tw.killed) return;
            if (!tw.target) { tw.killed = true; return; }
            tw.elapsed += dt;
            float t = tw.duration <= 0 ? 1f : Mathf.Clamp01(tw.elapsed / tw.duration);
            tw.apply(t);
            if (t >= 1f) tw.killed = true;
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        void Awake() { DontDestroyOnLoad(gameObject); }
        void Update() { ShortcutExtensions.Update(Time.deltaTime); }
    }
}

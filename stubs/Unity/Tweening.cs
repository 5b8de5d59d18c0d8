// Stand-in for the DOTween tweening library (DG.Tweening): just enough for the scripts to run
// headless; not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool killed;
        /// <summary>Applies the value for a progress in [0, 1].</summary>
        internal Action<float> apply;

        internal void ApplyProgress() => apply?.Invoke(duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f);
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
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

    public static class ShortcutExtensions
    {
        /// <summary>Moves localPosition linearly from its current value to endValue over duration seconds.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            // Unlike DOTween, whose tweens use OutQuad easing by default, this stub gives every
            // tween a plain linear Lerp, with no ease, delay or loop settings. The start position
            // is read once, when DOLocalMove is called.
            var tween = new Tweener
            {
                target = target,
                duration = duration,
                apply = p => target.localPosition = Vector3.Lerp(start, endValue, p),
            };
            TweenManager.Add(tween);
            return tween;
        }

        /// <summary>
        /// Kills every live tween whose target is this component (completing it first, OnComplete
        /// included, when complete is true). Returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.live.ToArray())
            {
                if (tween.killed || !ReferenceEquals(tween.target, target))
                {
                    continue;
                }
                count++;
                if (complete)
                {
                    tween.elapsed = tween.duration;
                    tween.ApplyProgress();
                    TweenManager.Complete(tween);
                }
                else
                {
                    tween.killed = true;
                    TweenManager.live.Remove(tween);
                }
            }
            return count;
        }
    }

    /// <summary>Live tweens, ticked by a hidden "[DOTween]" scene root as DOTween does.</summary>
    internal static class TweenManager
    {
        internal static readonly List<Tween> live = new List<Tween>();
        static GameObject host;

        internal static void Add(Tween tween)
        {
            if (host == null)
            {
                host = new GameObject("[DOTween]");
                host.AddComponent<TweenRunner>();
            }
            live.Add(tween);
        }

        internal static void Complete(Tween tween)
        {
            tween.killed = true;
            live.Remove(tween);
            tween.onComplete?.Invoke();
        }

        internal static void Tick(float dt)
        {
            foreach (Tween tween in live.ToArray())
            {
                if (tween.killed)
                {
                    continue;
                }
                tween.elapsed += dt;
                tween.ApplyProgress();
                tween.onUpdate?.Invoke();
                if (!tween.killed && tween.elapsed >= tween.duration)
                {
                    Complete(tween);
                }
            }
        }
    }

    internal sealed class TweenRunner : MonoBehaviour
    {
        void Update() => TweenManager.Tick(Time.deltaTime);
    }
}

// Replacement for DOTween and DOTween Pro (outside code no registry here serves), written from the scripts' calls. Each
// frame a tween hands its setter the value at that time, from its start value, ending on its last after `duration`.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only Expand is here; DOTween also has ExpandThenContract.
    /// </summary>
    public enum SpiralMode { Expand }

    public abstract class Tweener
    {
        internal object target;
        internal abstract bool Step(); // moves on a frame; false once ended
    }

    public static class DOTween
    {
        static Runner runner;

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(
            ABSTweenPlugin<T1, T2, TPlugOptions> plugin, Func<T1> getter, Action<T1> setter, T2 endValue, float duration
        ) where TPlugOptions : struct
        {
            // the runner is an object of the scene: loading another scene ends its tweens
            if (!Engine.Objects.Contains(runner?.gameObject)) runner = new GameObject("[DOTween]").AddComponent<Runner>();
            TweenerCore<T1, T2, TPlugOptions> tween = new(plugin, getter(), setter, endValue, duration);
            runner.tweens.Add(tween);
            return tween;
        }

        class Runner : MonoBehaviour
        {
            internal readonly List<Tweener> tweens = new();
            void Update() => tweens.RemoveAll(tween => !tween.Step());
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T tween, object target) where T : Tweener
        {
            tween.target = target;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.To(new Linear(), () => target.color.a, a => target.color.a = a, endValue, duration).SetTarget(target);
    }

    // the one tween that a scene sets up in the inspector: here it moves the object's localPosition to endPosition
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;
        public Vector3 endPosition;

        public void DOPlay()
        {
            Vector3 from = transform.localPosition;
            DOTween.To(new Linear(), () => 0f, p => transform.localPosition = p < 1 ? from + (endPosition - from) * p : endPosition, 1, duration);
        }
    }

    struct NoOptions { }

    class Linear : ABSTweenPlugin<float, float, NoOptions>
    {
        /// <summary>
        /// Values change linearly here, with no ease; DOTween's tweens default to Ease.OutQuad.
        /// </summary>
        public override float Evaluate(NoOptions options, float startValue, float endValue, float elapsed, float duration) =>
            elapsed >= duration ? endValue : startValue + (endValue - startValue) * elapsed / duration;
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions>(
        ABSTweenPlugin<T1, T2, TPlugOptions> plugin, T1 startValue, Action<T1> setter, T2 endValue, float duration
    ) : Tweener where TPlugOptions : struct
    {
        public TPlugOptions plugOptions;
        readonly int startFrame = Time.frameCount;

        internal override bool Step()
        {
            float elapsed = Math.Min((Time.frameCount - startFrame) * Time.deltaTime, duration);
            setter(plugin.Evaluate(plugOptions, startValue, endValue, elapsed, duration));
            return elapsed < duration;
        }
    }
}

namespace DG.Tweening.Plugins
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        public abstract T1 Evaluate(TPlugOptions options, T1 startValue, T2 endValue, float elapsed, float duration);
    }

    public struct SpiralOptions
    {
        public SpiralMode mode;
        public float speed, frequency, depth;
        public bool snapping;
    }

    public class SpiralPlugin : ABSTweenPlugin<Vector3, Vector3, SpiralOptions>
    {
        static readonly SpiralPlugin instance = new();
        public static SpiralPlugin Get() => instance;

        // around the axis (the end value) at `frequency` turns a second, `depth` along it over the tween and, in
        // SpiralMode.Expand, `speed` further from it each second; snapping rounds to whole values
        public override Vector3 Evaluate(SpiralOptions options, Vector3 startValue, Vector3 axis, float elapsed, float duration)
        {
            Vector3 along = axis.normalized;
            Vector3 side = Vector3.Cross(along, Math.Abs(along.y) < 0.99f ? new Vector3(0, 1, 0) : new Vector3(1, 0, 0)).normalized;
            float angle = 2 * MathF.PI * options.frequency * elapsed;
            Vector3 point = startValue + along * (options.depth * elapsed / duration)
                + (side * MathF.Cos(angle) + Vector3.Cross(along, side) * MathF.Sin(angle)) * (options.speed * elapsed);
            return options.snapping ? new Vector3(MathF.Round(point.x), MathF.Round(point.y), MathF.Round(point.z)) : point;
        }
    }
}

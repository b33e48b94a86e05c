// Stand-in for DOTween (DG.Tweening): each tween interpolates over game time, ticked by the frame
// loop; a Sequence plays its tweens one after another.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        private TaskCompletionSource<bool> _done;
        public TweenCallback onComplete;
        internal bool Completed;

        internal Tween() => DOTween.Active.Add(this);

        /// <summary>Advances by dt seconds; true once the tween has completed.</summary>
        internal abstract bool Advance(float dt);

        internal void Complete()
        {
            Completed = true;
            onComplete?.Invoke();
            _done?.SetResult(true);
        }

        public Task AsyncWaitForCompletion()
        {
            if (Completed) return Task.CompletedTask;
            _done ??= new TaskCompletionSource<bool>();
            return _done.Task;
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Func<Action<float>> _begin;
        private readonly float _duration;
        private Action<float> _apply;
        private float _elapsed;

        /// <summary>begin reads the start value when the tween starts and gives the setter for 0..1.</summary>
        internal Tweener(float duration, Func<Action<float>> begin)
        {
            _duration = duration;
            _begin = begin;
        }

        internal override bool Advance(float dt)
        {
            _apply ??= _begin();
            _elapsed += dt;
            // Progress is linear here; real DOTween applies its default OutQuad ease, so the
            // values midway differ.
            _apply(_duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration));
            if (_elapsed < _duration) return false;
            Complete();
            return true;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly Queue<Tween> _tweens = new Queue<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.Active.Remove(tween);
            _tweens.Enqueue(tween);
            return this;
        }

        internal override bool Advance(float dt)
        {
            while (_tweens.Count > 0)
            {
                if (!_tweens.Peek().Advance(dt)) return false;
                _tweens.Dequeue();
                // Time left over when one tween ends is dropped, so the next tween starts from
                // zero on the following frame; real DOTween runs a sequence on one continuous
                // timeline.
                dt = 0;
            }
            Complete();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Active = new List<Tween>();

        static DOTween() => Engine.Tick += () =>
        {
            foreach (var tween in Active.ToArray())
            {
                if (tween.Advance(Time.deltaTime)) Active.Remove(tween);
            }
        };

        public static Sequence Sequence() => new Sequence();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            new Tweener(duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = from + (endValue - from) * t;
            });

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
            new Tweener(duration, () =>
            {
                float from = target.volume;
                return t => target.volume = from + (endValue - from) * t;
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Vector3.Lerp(from, endValue, t);
            });

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(duration, () =>
            {
                Vector3 from = target.eulerAngles;
                return t => target.eulerAngles = Vector3.Lerp(from, endValue, t);
            });

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}

// Stand-in for the ZestKit tween library (Prime31.ZestKit): tweens move a transform's value from
// where it is to the goal over their duration, eased, on the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31.ZestKit
{
    /// <summary>
    /// The stub defines only two ease types, and Tick eases any type other than SineInOut linearly;
    /// ZestKit itself defines many more easing curves.
    /// </summary>
    public enum EaseType
    {
        Linear,
        SineInOut
    }

    public class Tween
    {
        /// <summary>Reads the start value and returns what sets the value at an eased progress.</summary>
        internal Func<Action<float>> begin;
        Action<float> apply;
        readonly float duration;
        float elapsed;
        EaseType easeType;
        Tween nextTween;

        internal Tween(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        public Tween setEaseType(EaseType type)
        {
            easeType = type;
            return this;
        }

        public Tween setNextTween(Tween next)
        {
            nextTween = next;
            return this;
        }

        public void start()
        {
            elapsed = 0;
            apply = begin();
            TweenRunner.Add(this);
        }

        internal bool Tick(float deltaTime)
        {
            elapsed += deltaTime;
            var t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
            apply(easeType == EaseType.SineInOut ? (1 - (float)Math.Cos(Math.PI * t)) / 2 : t);
            if (t < 1) return false;
            nextTween?.start();
            return true;
        }
    }

    /// <summary>Runs its tweens together over its own duration.</summary>
    public class TweenParty : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();

        public TweenParty(float duration) : base(duration, null)
        {
            begin = () =>
            {
                var applies = tweens.Select(tween => tween.begin()).ToList();
                return t => applies.ForEach(apply => apply(t));
            };
        }

        public void addTween(Tween tween) => tweens.Add(tween);
    }

    public static class ZestKitExtensions
    {
        public static Tween ZKlocalScaleTo(this Transform self, Vector3 to, float duration) =>
            new Tween(duration, () =>
            {
                var from = self.localScale;
                return t => self.localScale = from + (to - from) * t;
            });

        public static Tween ZKanchoredPositionTo(this RectTransform self, Vector2 to, float duration) =>
            new Tween(duration, () =>
            {
                var from = self.anchoredPosition;
                return t => self.anchoredPosition = from + (to - from) * t;
            });
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> running = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                var runner = new GameObject(nameof(TweenRunner));
                DontDestroyOnLoad(runner);
                instance = runner.AddComponent<TweenRunner>();
            }
            instance.running.Add(tween);
        }

        void Update()
        {
            foreach (var tween in running.ToArray())
                if (tween.Tick(Time.deltaTime)) running.Remove(tween);
        }
    }
}

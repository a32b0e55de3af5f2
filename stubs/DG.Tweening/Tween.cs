// Stand-in for DOTween's DG.Tweening (outside code): tweens and sequences, advanced each frame by a hidden kept object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool nested;

        internal Tween()
        {
            DOTween.Runner().tweens.Add(this);
        }

        // Moves to local time t; true when finished (or stopped because its target was destroyed).
        internal abstract bool Goto(float t);
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;
        Action<float> apply;

        // begin reads the start value when the tween first runs and returns how to set progress k (0..1).
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override bool Goto(float t)
        {
            if (target == null) return true;
            if (apply == null) apply = begin();
            elapsed = t;
            float k = duration <= 0f || t >= duration ? 1f : t / duration;
            apply(k);
            return k >= 1f;
        }
    }

    public class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }

        readonly List<Item> items = new List<Item>();

        internal Sequence() { }

        void Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.nested = true;
                duration = Math.Max(duration, at + tween.duration);
            }
            int i = items.Count;
            while (i > 0 && items[i - 1].at > at) i--;
            items.Insert(i, new Item { at = at, tween = tween, callback = callback });
        }

        public Sequence Append(Tween t) { Add(duration, t, null); return this; }
        public Sequence Insert(float atPosition, Tween t) { Add(atPosition, t, null); return this; }
        public Sequence AppendCallback(TweenCallback callback) { Add(duration, null, callback); return this; }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence PrependInterval(float interval)
        {
            foreach (Item item in items) item.at += interval;
            duration += interval;
            return this;
        }

        internal override bool Goto(float t)
        {
            elapsed = t;
            bool all = true;
            foreach (Item item in items.ToArray())
            {
                if (item.done) continue;
                if (t < item.at) { all = false; continue; }
                if (item.callback != null)
                {
                    item.done = true;
                    item.callback();
                }
                else item.done = item.tween.Goto(t - item.at);
                all &= item.done;
            }
            return all && t >= duration;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween (a sequence with all it holds) where it is.
        public static void Kill(this Tween t) { DOTween.Runner().tweens.Remove(t); }
    }

    public static class DOTween
    {
        static DOTweenRunner runner;

        /// <summary>
        /// Returns nothing here, while DOTween's Init returns an object for chaining settings.
        /// </summary>
        public static void Init() { Runner(); }

        public static Sequence Sequence() { return new Sequence(); }

        internal static DOTweenRunner Runner()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            return runner;
        }
    }

    // Hidden object kept across scenes; its tweens end with it (e.g. when the engine is reset).
    public class DOTweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
                if (t.nested || t.Goto(t.elapsed + dt)) tweens.Remove(t);
        }
    }
}

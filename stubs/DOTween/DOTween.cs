// Stand-in for DOTween (DG.Tweening): tweens, sequences and the Transform shortcuts the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub; DOTween itself offers many more, such as InQuad or
    /// OutElastic.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutBounce }

    /// <summary>Base of tweens and sequences: time, loops, play state, id and completion.</summary>
    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal bool playing = true, begun, dead;
        internal object id;
        internal Object target;
        internal TweenCallback onComplete;

        internal bool TargetGone => (object)target != null && target == null;

        /// <summary>Advances by dt; returns true once finished.</summary>
        internal bool Step(float dt)
        {
            if (!begun) { begun = true; Begin(); }
            elapsed += dt;
            while (true)
            {
                if (elapsed < duration) { Goto(elapsed); return false; }
                Goto(duration);
                if (loops >= 0 && loopsDone + 1 >= loops)
                {
                    onComplete?.Invoke();
                    return true;
                }
                loopsDone++;
                elapsed -= duration;
                Rewind();
                if (duration <= 0) return false;
            }
        }

        internal virtual void Begin() { }
        internal abstract void Goto(float time);
        internal virtual void Rewind() { }
    }

    /// <summary>A tween of one value, from its value when it starts playing to the end value.</summary>
    public class Tweener : Tween
    {
        internal Ease ease = Ease.OutQuad;
        readonly Func<Action<float>> _begin;
        Action<float> _apply;

        internal Tweener(Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            _begin = begin;
        }

        internal override void Begin() => _apply = _begin();

        internal override void Goto(float time) =>
            _apply(Evaluate(ease, duration > 0 ? Mathf.Clamp01(time / duration) : 1f));

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>Steps (tweens, intervals, callbacks) run one after another.</summary>
    public class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public int state; }
        readonly List<Item> _items = new List<Item>();

        public Sequence Append(Tween t)
        {
            DOTween.Detach(t);
            _items.Add(new Item { at = duration, tween = t });
            duration += t.duration;
            return this;
        }

        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (var i in _items) i.at += interval;
            duration += interval;
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var i in _items)
            {
                if (i.state == 2 || time < i.at) continue;
                if (i.callback != null) { i.state = 2; i.callback(); continue; }
                if (i.tween.TargetGone) { i.state = 2; continue; }
                if (!i.tween.begun) { i.tween.begun = true; i.tween.Begin(); }
                i.state = 1;
                bool done = time >= i.at + i.tween.duration;
                i.tween.Goto(done ? i.tween.duration : time - i.at);
                if (done) { i.state = 2; i.tween.onComplete?.Invoke(); }
            }
        }

        internal override void Rewind() { foreach (var i in _items) i.state = 0; }
    }

    /// <summary>Chained settings, as DOTween's extension methods.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        /// <summary>
        /// Only a Tweener takes an ease here, unlike DOTween, where a Sequence can be eased too.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    }

    /// <summary>Transform shortcuts.</summary>
    public static class ShortcutExtensions
    {
        static Tweener Make(Transform t, float duration, Func<Action<float>> begin) =>
            DOTween.Add(new Tweener(t, duration, begin));

        public static Tweener DOMove(this Transform t, Vector3 to, float duration) =>
            Make(t, duration, () => { var from = t.position; return f => t.position = from + (to - from) * f; });

        public static Tweener DOMoveX(this Transform t, float to, float duration) =>
            Make(t, duration, () =>
            {
                float from = t.position.x;
                return f => { var p = t.position; p.x = from + (to - from) * f; t.position = p; };
            });

        public static Tweener DOScale(this Transform t, float to, float duration) => t.DOScale(Vector3.one * to, duration);

        public static Tweener DOScale(this Transform t, Vector3 to, float duration) =>
            Make(t, duration, () => { var from = t.localScale; return f => t.localScale = from + (to - from) * f; });

        /// <summary>Rotates to the given euler angles, each axis the shortest way.</summary>
        public static Tweener DORotate(this Transform t, Vector3 to, float duration) =>
            Make(t, duration, () =>
            {
                var from = t.eulerAngles;
                var by = new Vector3(Delta(from.x, to.x), Delta(from.y, to.y), Delta(from.z, to.z));
                return f => t.rotation = Quaternion.Euler(f >= 1 ? to : from + by * f);
            });

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        /// <summary>Moves to endValue while hopping numJumps times jumpPower high.</summary>
        public static Sequence DOJump(this Transform t, Vector3 to, float jumpPower, int numJumps, float duration)
        {
            var hop = new Tweener(t, duration, () =>
            {
                var from = t.position;
                return f =>
                {
                    float h = f * numJumps % 1f;
                    if (f >= 1) h = 0;
                    t.position = from + (to - from) * f + new Vector3(0, jumpPower * 4 * h * (1 - h), 0);
                };
            }) { ease = Ease.Linear };
            var s = DOTween.Sequence().Append(hop);
            s.target = t;
            return s;
        }
    }

    /// <summary>Creates sequences, controls tweens by id and runs them each frame.</summary>
    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static Runner _runner;

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>Pauses the tweens with this id; returns how many.</summary>
        public static int Pause(object id)
        {
            // Only the id is matched here; DOTween's own Pause(object) also matches tweens whose
            // target is the given object.
            int n = 0;
            foreach (var t in _tweens)
                if (Equals(t.id, id) && t.playing) { t.playing = false; n++; }
            return n;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (_runner == null)
            {
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<Runner>();
            }
            _tweens.Add(t);
            return t;
        }

        internal static void Detach(Tween t) => _tweens.Remove(t);

        class Runner : MonoBehaviour
        {
            void Update()
            {
                float dt = Time.deltaTime;
                foreach (var t in _tweens.ToArray())
                {
                    if (t.dead || !_tweens.Contains(t)) continue;
                    if (t.TargetGone || (t.playing && t.Step(dt))) t.dead = true;
                }
                _tweens.RemoveAll(t => t.dead);
            }
        }
    }
}

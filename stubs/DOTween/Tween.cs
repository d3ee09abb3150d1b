// Stands in for DOTween (DG.Tweening): tweens, sequences and the eases the game uses.
// Plain: tweens advance on UnityEngine.EngineLoop.Tick (scaled time, or unscaled after SetUpdate(true));
// only the Restart loop type; callbacks run in DOTween's safe mode (an exception is logged, not thrown);
// a tween whose target object, or the object given to SetLink, is destroyed is killed (inside a sequence it is skipped).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist in this stub; DOTween has many more, such as OutBack and InOutSine.
    /// </summary>
    public enum Ease { Linear, InSine, OutQuad, InQuart, OutQuart, InExpo, OutExpo, InBack }

    /// <summary>
    /// Only two of DOTween's rotate modes exist in this stub; WorldAxisAdd and LocalAxisAdd are
    /// absent.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        protected const double Eps = 1e-6;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, started, killed, inSequence;
        internal UnityEngine.Object target, link;
        internal TweenCallback onStart, onComplete, onStepComplete;
        double m_Elapsed;
        int m_LoopsDone;

        internal bool TargetGone { get { return (!ReferenceEquals(target, null) && target == null) || (!ReferenceEquals(link, null) && link == null); } }

        internal abstract void Startup();
        internal abstract void Render(double time);   // time within the current loop, in seconds
        internal abstract void Rewind();              // back to the start values of a loop

        // Advances by dt seconds; true when the tween is over (completed or killed).
        internal bool Step(double dt)
        {
            if (killed) return true;
            if (TargetGone) { killed = true; return true; }
            if (!started) { started = true; Startup(); Call(onStart); if (killed) return true; }
            m_Elapsed += dt;
            while (m_Elapsed >= duration - Eps)
            {
                Render(duration);
                if (killed) return true;
                m_LoopsDone++;
                Call(onStepComplete);
                if (killed) return true;
                if (loops >= 0 && m_LoopsDone >= loops) { killed = true; Call(onComplete); return true; }
                m_Elapsed = duration > 0 ? m_Elapsed - duration : 0;
                Rewind();
                if (duration <= 0) return false;
            }
            Render(m_Elapsed);
            return killed;
        }

        // Back to the very start (a sequence loop restarting); start values stay those first captured.
        internal void Restart()
        {
            m_Elapsed = 0;
            m_LoopsDone = 0;
            if (started) Rewind();
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = t - 1; return 1 - u * u * u * u; }
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                default: return -t * (t - 2); // OutQuad, DOTween's default
            }
        }
    }

    // A tween of one value: begin() reads the start value (on the first tick) and returns the setter of an eased 0..1.
    public class Tweener : Tween
    {
        readonly Func<Action<float>> m_Begin;
        Action<float> m_Apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target; this.duration = duration; m_Begin = begin;
            TweenManager.Add(this);
        }

        internal override void Startup() { m_Apply = m_Begin(); }
        internal override void Render(double time) { m_Apply(Evaluate(ease, duration > 0 ? (float)(time / duration) : 1f)); }
        internal override void Rewind() { Render(0); }
    }

    public sealed class Sequence : Tween
    {
        class Item { public double pos, given; public Tween tween; public TweenCallback call; public bool done; }

        List<Item> m_Items = new List<Item>();
        double m_LastInsert;

        internal Sequence() { ease = Ease.Linear; TweenManager.Add(this); }

        internal Sequence Insert(double pos, Tween tween, TweenCallback call)
        {
            if (tween != null)
            {
                tween.inSequence = true;
                if (tween.loops < 0) tween.loops = 1;
                duration = Math.Max(duration, (float)(pos + tween.duration * tween.loops));
            }
            duration = Math.Max(duration, (float)pos);
            m_LastInsert = pos;
            m_Items.Add(new Item { pos = pos, tween = tween, call = call });
            return this;
        }

        // As DOTween: Join starts beside the last appended tween or callback; an interval only adds time.
        public Sequence Append(Tween tween) { return Insert(duration, tween, null); }
        public Sequence Join(Tween tween) { return Insert(m_LastInsert, tween, null); }
        public Sequence AppendCallback(TweenCallback callback) { return Insert(duration, null, callback); }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        internal override void Startup() { m_Items = m_Items.OrderBy(i => i.pos).ToList(); }

        internal override void Render(double time)
        {
            double p = duration > 0 ? Evaluate(ease, (float)(time / duration)) * (double)duration : time;
            foreach (Item i in m_Items)
            {
                if (i.done || p < i.pos - Eps) continue;
                if (i.call != null) { i.done = true; Call(i.call); }
                else
                {
                    double to = Math.Min(p - i.pos, (double)i.tween.duration * i.tween.loops);
                    double d = Math.Max(0, to - i.given);
                    i.given += d;
                    i.done = i.tween.Step(d);
                }
                if (killed) return;
            }
        }

        internal override void Rewind()
        {
            for (int n = m_Items.Count - 1; n >= 0; n--)
            {
                Item i = m_Items[n];
                i.done = false;
                i.given = 0;
                if (i.tween != null && !i.tween.TargetGone)
                {
                    i.tween.killed = false;
                    i.tween.Restart();
                }
            }
        }
    }

    // Drives the playing tweens from the engine loop.
    static class TweenManager
    {
        static readonly List<Tween> s_Active = new List<Tween>();

        static TweenManager()
        {
            EngineLoop.Tick += Update;
            EngineLoop.Resetting += Clear;
        }

        internal static void Add(Tween t) { s_Active.Add(t); }

        internal static int KillTarget(object target)
        {
            int n = 0;
            foreach (Tween t in s_Active)
            {
                if (t.killed || t.inSequence || !ReferenceEquals(t.target, target)) continue;
                t.killed = true;
                n++;
            }
            return n;
        }

        static void Clear() { foreach (Tween t in s_Active) t.killed = true; s_Active.Clear(); }

        static void Update(float scaledDelta, float unscaledDelta)
        {
            foreach (Tween t in s_Active.ToArray())
            {
                if (t.killed || t.inSequence) continue;
                float dt = t.unscaled ? unscaledDelta : scaledDelta;
                if (dt <= 0) continue;
                if (t.Step(dt)) t.killed = true;
            }
            s_Active.RemoveAll(t => t.killed || t.inSequence);
        }
    }
}

// A small working replacement for the DOTween library, written from src/'s calls: each tween moves its
// value from where it is to the end value over its duration in game time, then calls OnComplete once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object m_Target;
        internal Action<float> m_Set;
        internal float m_Duration, m_Elapsed;
        internal TweenCallback m_OnComplete;

        public Tween OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }
    }

    public sealed class Sequence : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static void KillAll() => s_Tweens.Clear();

        /// <summary>
        /// Runs a tween that calls set with the share of its duration passed, 0 to 1.
        /// </summary>
        internal static Tween To(UnityEngine.Object target, Action<float> set, float duration)
        {
            var t = new Tween { m_Target = target, m_Set = set, m_Duration = duration };
            s_Tweens.Add(t);
            return t;
        }

        /// <summary>
        /// Advances every tween; one whose target is destroyed is dropped.
        /// </summary>
        public static void Step(float deltaTime)
        {
            foreach (Tween t in s_Tweens.ToList())
            {
                if (!t.m_Target)
                {
                    s_Tweens.Remove(t);
                    continue;
                }
                t.m_Elapsed += deltaTime;
                bool done = t.m_Elapsed >= t.m_Duration - 1e-4f;
                t.m_Set(done ? 1 : t.m_Elapsed / t.m_Duration);
                if (done)
                {
                    s_Tweens.Remove(t);
                    t.m_OnComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            return DOTween.To(target, k =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * k;
                target.color = c;
            }, duration);
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            Color from = target.color;
            return DOTween.To(target, k => target.color = Color.Lerp(from, endValue, k), duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            return DOTween.To(target, k =>
            {
                Vector3 p = target.position;
                p.y = from + (endValue - from) * k;
                target.position = p;
            }, duration);
        }
    }
}

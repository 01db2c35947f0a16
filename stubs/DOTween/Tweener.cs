// Stand-in for DOTween (Demigiant): Tweener, a tween of one value from its start (read when it starts) to its end.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly float m_duration;
        readonly Action m_startup;
        readonly Action<float> m_apply;
        float m_position;
        bool m_backwards;

        // startup reads the start value; apply sets the value at an eased fraction (0 start, 1 end).
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            m_duration = duration;
            m_startup = startup;
            m_apply = apply;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            m_startup();
        }

        internal override void BeginLoop(int loopIndex)
        {
            m_position = 0f;
            m_backwards = loopType == LoopType.Yoyo && loopIndex % 2 == 1;
        }

        internal override bool Step(ref float dt)
        {
            bool loopEnd = dt >= m_duration - m_position;
            if (loopEnd)
            {
                dt -= m_duration - m_position;
                m_position = m_duration;
            }
            else
            {
                m_position += dt;
                dt = 0f;
            }
            float t = m_duration > 0f ? m_position / m_duration : 1f;
            m_apply(Evaluate(m_backwards ? 1f - t : t));
            return loopEnd;
        }

        float Evaluate(float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            const double s = 1.70158;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1.0));
                case Ease.InBack: return (float)(t * t * ((s + 1.0) * t - s));
                case Ease.OutBack:
                    double u = t - 1.0;
                    return (float)(u * u * ((s + 1.0) * u + s) + 1.0);
                // Eases other than the four above all fall back to OutQuad here, while DOTween
                // gives each its own curve. OutQuad is also DOTween's default ease.
                default: return -t * (t - 2f);
            }
        }
    }
}

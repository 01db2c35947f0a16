// Stand-in for DOTween (Demigiant): Sequence, which owns the tweens appended to it and plays them one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> m_tweens = new List<Tween>();
        int m_index;

        internal Sequence()
        {
            TweenManager.Add(this);
        }

        internal override bool TargetGone
        {
            get { return m_tweens.Exists(t => t.TargetGone); }
        }

        internal void Add(Tween tween)
        {
            tween.nested = true;
            m_tweens.Add(tween);
        }

        internal override void Startup()
        {
        }

        internal override void BeginLoop(int loopIndex)
        {
            m_index = 0;
            // Each loop here rewinds and replays forward, even with Yoyo, while DOTween plays a
            // Sequence backwards on alternate Yoyo loops.
            if (loopIndex > 0) m_tweens.ForEach(t => t.Rewind());
        }

        internal override bool Step(ref float dt)
        {
            while (m_index < m_tweens.Count)
            {
                Tween tween = m_tweens[m_index];
                if (!tween.killed && !tween.Advance(ref dt) && !tween.killed) return false;
                m_index++;
            }
            return true;
        }

        internal override void Stop(bool complete)
        {
            base.Stop(complete);
            m_tweens.ForEach(t => t.killed = true);
        }
    }
}

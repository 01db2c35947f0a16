// Stand-in for DOTween (Demigiant): what WaitForCompletion yields; a coroutine waits while the tween plays.
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class WaitForTweenCompletion : YieldInstruction
    {
        readonly Tween m_tween;

        internal WaitForTweenCompletion(Tween tween)
        {
            m_tween = tween;
        }

        internal override bool keepWaiting
        {
            get { return !m_tween.killed && !m_tween.complete; }
        }
    }
}

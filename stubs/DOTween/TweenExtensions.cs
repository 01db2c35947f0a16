// Stand-in for DOTween (Demigiant): TweenExtensions (play, kill, waiting in a coroutine for a tween to end).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            t.Stop(complete);
        }

        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTweenCompletion(t);
        }
    }
}

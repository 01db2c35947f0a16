// Stand-in for DOTween (Demigiant): the DOTween static class (sequences, generic float tweens, kill all).
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Float(null, getter, setter, endValue, duration);
        }

        public static int KillAll(bool complete = false)
        {
            return TweenManager.Kill(null, true, complete);
        }
    }
}

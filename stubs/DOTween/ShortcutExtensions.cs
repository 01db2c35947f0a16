// Stand-in for DOTween (Demigiant): the DO* shortcut extensions on Transform, SpriteRenderer, UI graphics and Component.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, x => { Vector3 s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);
        }

        // Fast turns each axis the short way to the given angles; LocalAxisAdd turns by the given angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.localRotation.eulerAngles;
                // Any mode other than LocalAxisAdd is handled like Fast here. LocalAxisAdd adds to
                // the Euler angles here, while DOTween turns the transform about its local axes in
                // that mode.
                end = mode == RotateMode.LocalAxisAdd ? start + endValue : start + new Vector3(Turn(start.x, endValue.x), Turn(start.y, endValue.y), Turn(start.z, endValue.z));
            }, t => target.localRotation = Quaternion.Euler(start * (1f - t) + end * t));
        }

        /// <summary>
        /// DOTween tweens the quaternion itself, while here it is turned into Euler angles and goes
        /// through the per-axis Fast path, so the route can differ.
        /// </summary>
        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOLocalRotate(target, endValue.eulerAngles, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color start = default(Color);
            return new Tweener(target, duration, () => start = target.color, t => target.color = new Color(
                start.r * (1f - t) + endValue.r * t, start.g * (1f - t) + endValue.g * t,
                start.b * (1f - t) + endValue.b * t, start.a * (1f - t) + endValue.a * t));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition.x, x => { Vector2 p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, duration);
        }

        // Reveals the text's characters one after another.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return new Tweener(target, duration, () => { }, t =>
                target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * Math.Min(Math.Max(t, 0f), 1f))));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, false, complete);
        }

        internal static Tweener Float(UnityEngine.Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = getter(), t => setter(start * (1f - t) + endValue * t));
        }

        static Tweener Vector(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = getter(), t => setter(start * (1f - t) + endValue * t));
        }

        static float Turn(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }
    }
}

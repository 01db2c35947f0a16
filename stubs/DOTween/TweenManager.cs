// Stand-in for DOTween (Demigiant): the hidden "[DOTween]" behaviour that advances the playing tweens every frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenManager : MonoBehaviour
    {
        static TweenManager s_instance;

        readonly List<Tween> m_tweens = new List<Tween>();

        static TweenManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<TweenManager>();
                }
                return s_instance;
            }
        }

        internal static void Add(Tween tween)
        {
            Instance.m_tweens.Add(tween);
        }

        // Kills the playing tweens (only those on the given target when one is given) and returns how many.
        internal static int Kill(Object target, bool all, bool complete)
        {
            if (s_instance == null) return 0;
            int count = 0;
            foreach (Tween tween in s_instance.m_tweens.ToArray())
            {
                if (tween.killed || tween.complete || tween.nested) continue;
                if (!all && !ReferenceEquals(tween.target, target)) continue;
                tween.Stop(complete);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Tweens advance in LateUpdate here, while DOTween's default update type moves them in
        /// Update.
        /// </summary>
        void LateUpdate()
        {
            int count = m_tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = m_tweens[i];
                if (tween.killed || tween.complete || tween.nested) continue;
                if (tween.TargetGone)
                {
                    tween.Stop(false);
                    continue;
                }
                float dt = Time.deltaTime;
                tween.Advance(ref dt);
            }
            m_tweens.RemoveAll(t => t.killed || t.complete || t.nested);
        }
    }
}

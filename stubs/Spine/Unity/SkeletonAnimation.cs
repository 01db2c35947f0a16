// Stand-in for Spine.Unity.SkeletonAnimation (spine-unity, Esoteric Software): advances its AnimationState each frame.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        [System.NonSerialized]
        public AnimationState state = new AnimationState();
        public float timeScale = 1f;

        void Update()
        {
            // Unlike spine-unity, the state is never applied to the skeleton.
            state.Update(Time.deltaTime * timeScale);
        }
    }
}

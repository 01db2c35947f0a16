// Stand-in for Spine.Unity.SkeletonRenderer (spine-unity, Esoteric Software): holds a skeleton, draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        [System.NonSerialized]
        public Skeleton skeleton = new Skeleton();
    }
}

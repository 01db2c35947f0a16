// Stand-in for Spine.Skeleton (Spine runtime, Esoteric Software): no bones, so there is no pose to reset.
namespace Spine
{
    public class Skeleton
    {
        /// <summary>
        /// Does nothing here, unlike Spine, which resets bones and slots.
        /// </summary>
        public void SetToSetupPose()
        {
        }
    }
}

/*
 * Plays a Spine animation on track 0. It can first clear all tracks and restore the setup pose, so
 * that no earlier pose remains.
 */
using Spine.Unity;

public static class SpineUtil
{
	public static void setAnimation(SkeletonAnimation animation, string name, bool loop, bool reset = false)
	{
		if (reset)
		{
			animation.state.ClearTracks ();
			animation.skeleton.SetToSetupPose ();
		}
		animation.state.SetAnimation (0, name, loop);
	}
}

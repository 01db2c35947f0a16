/*
 * Plays a looping Spine idle animation and, on mouse down, a one-shot click animation; whichever
 * animation completes, the idle loop is restarted.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class MapAnimation : MonoBehaviour {
	public string defaultAnimation = "default";

	public string clickAnimation = "click";

	public bool clickEnable = true;

	private bool isClick = false;

	private SkeletonAnimation skeletonAnimation;

	// Use this for initialization
	void Start () {
		skeletonAnimation = this.GetComponent<SkeletonAnimation> ();
		skeletonAnimation.state.Complete += delegate (TrackEntry trackEntry) {
			// Finishing the click animation also clears isClick, so a new click is accepted only
			// after the previous one has played out.
			if(trackEntry.Animation.name.Equals(clickAnimation)){
				playAnimation(defaultAnimation, true);
				isClick = false;
			} else {
				playAnimation(defaultAnimation, true);
			}
		};
		playAnimation(defaultAnimation, true);
	}

	void OnMouseDown () {
		if (clickEnable && !isClick) {
			isClick = true;
			playAnimation(clickAnimation, false);
		}
	}

	void playAnimation (string animationName, bool loop)
	{
		skeletonAnimation.state.ClearTracks ();
		skeletonAnimation.state.SetAnimation (0, animationName, loop);
	}
}

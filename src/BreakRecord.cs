/*
 * Shows a Spine high-score marker at a given point; breakRecord plays its disappear clip, and the
 * object hides itself when that clip completes. IsBreakRecord reports whether breakRecord has been
 * called since the last setRecord.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class BreakRecord : MonoBehaviour {

    SkeletonAnimation m_skeletonAnimation;
    bool m_IsBreakRecord = true;
    public bool IsBreakRecord
    {
        get 
        { 
            return m_IsBreakRecord; 
        }
    }

	// Use this for initialization
    void Start()
    {
        m_IsBreakRecord = false;
        m_skeletonAnimation = GetComponent<SkeletonAnimation>();
        // The handler checks the clip name, so only the disappear clip hides the object, even
        // though the looping high-score clip also raises Complete on each loop.
        m_skeletonAnimation.state.Complete += delegate(TrackEntry trackEntry)
        { 
            if (trackEntry.Animation.name.Equals("2disappear"))
            {
                gameObject.SetActive(false);
            }
        };
        gameObject.SetActive(false);
	}
    public void setRecord(Vector3 recordPos)
    {
        gameObject.SetActive(true);
        m_IsBreakRecord = false;
        transform.position = recordPos;
        m_skeletonAnimation.state.SetAnimation(0, "1newhighscore", true);
        transform.SetParent(GameObject.Find("/GameLayer").transform,true);
    }
    public void breakRecord()
    {
        m_IsBreakRecord = true;
        m_skeletonAnimation.state.SetAnimation(0, "2disappear", true);
        transform.SetParent(GameObject.Find("/GameLayer/Floor/HighJumper").transform, true);
    }
}

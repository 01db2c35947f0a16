/*
 * Drives the teammate who throws and catches the jumper. throwJumper only starts the throw
 * animation, and when it completes the jumper is launched 4.8 units above the teammate, after
 * which the teammate loops the catch pose. catchJumper moves the teammate under the landed jumper
 * and ends the jump. reset returns the teammate to the position recorded at Start.
 */
using Spine;
using UnityEngine;

public class Teammate : MonoBehaviour
{
    private const string Anim_StandBy = "1";
    private const string Anim_ThrowJumper = "2";
    private const string Anim_CatchJumper = "3";

    public Spine.Unity.SkeletonAnimation teammateAnimation;
    private HighJumper m_jumper;


    public HighJumper jumper
    {
        get { return m_jumper; }
        set { m_jumper = value; }
    }

    private Vector3 m_originalPos;


    void Start()
    {
        SpineUtil.setAnimation(teammateAnimation, Anim_StandBy, true);

        teammateAnimation.state.Complete += delegate(TrackEntry trackEntry)
        {
            if (trackEntry.Animation.name.Equals(Anim_ThrowJumper))
            {
                doThrowJumper();
                SpineUtil.setAnimation(teammateAnimation, Anim_CatchJumper, true);
            }
        };
        // The position recorded here is what reset returns to after a catch has moved the
        // teammate.
        m_originalPos = transform.localPosition;
    }

    public void reset()
    {
        transform.localPosition = m_originalPos;
        SpineUtil.setAnimation(teammateAnimation,Anim_StandBy, true, true);
    }

    public void throwJumper()
    {
        SpineUtil.setAnimation(teammateAnimation,Anim_ThrowJumper,false);
    }

    void doThrowJumper()
    {
        // The launch is skipped without a jumper, and while one is already mid-jump.
        if (m_jumper == null || m_jumper.IsJumping)
        {
            return;
        }

        Vector3 startPos = transform.position + new Vector3(0, 4.8f, 0);
        m_jumper.startJump(startPos);
    }

    public void catchJumper()
    {
        if (m_jumper == null)
        {
            return;
        }

        // Places the teammate 0.3 units above the jumper, then ends the jump, which also stops the
        // jumper's horizontal tween.
        transform.position = m_jumper.transform.position + new Vector3(0, 0.3f, 0);
        m_jumper.endJump();
    }
}

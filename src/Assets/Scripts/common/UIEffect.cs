/*
 * Moves a target transform from an appear point to a target point on show, and to a third point on
 * disappear, using DOTween. Start computes the target from a screen anchor plus an offset, derives
 * the appear point from it, places the object there and can show it after a delay. Subclasses
 * reuse both points through the protected properties. Show and disappear call the Effect base
 * hooks around each tween so listeners see start and end events.
 */
using UnityEngine;
using DG.Tweening;

public class UIEffect : Effect
{
    public enum AppearDirection
    {
        None,
        Left,
        Right,
        Center,
        Up,
    }
    public enum DisAppearType
    {
        None,
        AppearPoint,           //消失移动到出现点上
        OppositeAppearPoint    //消失移动到出现点的对立点上
    }
    public enum TargetType
    {
        None,
        CURRENT,
        CENTER,
        TOP,
        BOTTOM,
        LEFT,
        RIGHT,
        TOP_LEFT,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_RIGHT,
    }
    public AppearDirection appearDirection = AppearDirection.None;
    /// <summary>
    /// Picks the screen anchor used by getTargetPosition; None or CURRENT keep the object's own
    /// position.
    /// </summary>
    public TargetType targetType;
    public DisAppearType disAppearType = DisAppearType.AppearPoint;

    public Vector2 targetOffset = Vector2.zero;
    public float appearOffset = 1.0f;
    public Ease easeShow = Ease.InBack;
    public Ease easeDisappear;
    public float tweenTime = 0.5f;
    public float tweenTimeDisappear = 0.5f;


    /// <summary>
    /// When false, disAppear moves the object but neither raises disAppearEnd nor deactivates it.
    /// </summary>
    public bool disAppearAffterEffect = true;
    public bool showMoveBackEffect;

    Vector3 m_targetPos;
    Vector3 m_appearPos;
    protected Vector3 targetPos { get { return m_targetPos; } }
    protected Vector3 appearPos { get { return m_appearPos; } }

    // Use this for initialization
    protected override void Start()
    {
        // Falls back to this object, so the points below are always computed for a non-null
        // target.
        if (effectTarget == null)
        {
            effectTarget = gameObject.transform;
        }
        m_targetPos = getTargetPosition();
        m_appearPos = getAppearPosition(m_targetPos);
        // The object starts at the appear point, so it sits off its target until show runs.
        effectTarget.position = m_appearPos;
        if (autoShow)
        {
            delayShow(delay);
        }
    }

    /// <summary>
    /// Offsets only the axis named by the direction; with appearOffset 1 and target (2, 3), Left
    /// gives (1, 3) and Up gives (2, 4); Center uses the world origin in x and y and keeps z; None
    /// returns the target itself.
    /// </summary>
    Vector3 getAppearPosition(Vector3 targetPos)
    {
        Vector3 pos = targetPos;
        switch (appearDirection)
        {
            case AppearDirection.Left:
                pos.x = targetPos.x - appearOffset;
                break;
            case AppearDirection.Right:
                pos.x = targetPos.x + appearOffset;
                break;
            case AppearDirection.Center:
                pos.x = 0;
                pos.y = 0;
                break;
            case AppearDirection.Up:
                {
                    pos.y = targetPos.y + appearOffset;
                }
                break;
        }
        return pos;
    }

    Vector3 getTargetPosition()
    {
        Vector3 pos = effectTarget.position;
        switch (targetType)
        {
            case TargetType.CURRENT:
                pos = effectTarget.position;
                break;
            case TargetType.CENTER:
                pos = Native2dScreenUtil.GetScreenCenter();
                break;
            case TargetType.TOP:
                pos = Native2dScreenUtil.GetScreenTopCenter();
                break;
            case TargetType.BOTTOM:
                pos = Native2dScreenUtil.GetScreenBottomCenter();
                break;
            case TargetType.LEFT:
                pos = Native2dScreenUtil.GetScreenMiddleLeft();
                break;
            case TargetType.RIGHT:
                pos = Native2dScreenUtil.GetScreenMiddleRight();
                break;
            case TargetType.TOP_LEFT:
                pos = Native2dScreenUtil.GetScreenTopLeft();
                break;
            case TargetType.TOP_RIGHT:
                pos = Native2dScreenUtil.GetScreenTopRight();
                break;
            case TargetType.BOTTOM_LEFT:
                pos = Native2dScreenUtil.GetScreenBottomLeft();
                break;
            case TargetType.BOTTOM_RIGHT:
                pos = Native2dScreenUtil.GetScreenBottomRight();
                break;
        }
        float scaleX = 1;
        float scaleY = 1;
        // The offset is multiplied by the parent's local scale; a targetOffset of (1, 0) under a
        // parent scaled 0.5 moves the point 0.5 in x.
        if (transform.parent)
        {
            scaleX = transform.parent.localScale.x;
            scaleY = transform.parent.localScale.y;
        }
        pos.x += targetOffset.x * scaleX;
        pos.y += targetOffset.y * scaleY;
        // z always comes from the target's current position, whatever anchor was chosen.
        pos.z = effectTarget.position.z;
        return pos;
    }

    public override void show()
    {
        effectTarget.gameObject.SetActive(true);
        showStart();
        if (showMoveBackEffect)
        {
            // Overshoots past the target by 10% of the travel distance, then returns: from (0, 0)
            // to (10, 0) it goes to (11, 0) in 0.2 seconds and back in 0.1 seconds.
            var gap = m_targetPos - m_appearPos;
            var tp = m_targetPos + new Vector3(gap.x * 0.1f, gap.y*0.1f);
            Sequence sequence = DOTween.Sequence();
            sequence.Append(effectTarget.DOMove(m_targetPos, tweenTime).SetEase(easeShow));
            sequence.Append(effectTarget.DOMove(tp, 0.2f));
            sequence.Append(effectTarget.DOMove(m_targetPos, 0.1f));
            // The delay applies to the whole sequence, and showEnd fires only after the return
            // step.
            sequence.SetDelay(delay).Play().OnComplete(() =>
            {
                showEnd();
            });
        }
        else
        { 
            effectTarget.DOMove(m_targetPos, tweenTime).SetDelay(delay).OnComplete(() =>
            {
                showEnd();
            });
        }
    }

    public override void disAppear()
    {
        disAppearStart();
        var dPos = getDisAppearPosition(m_appearPos, m_targetPos);
        effectTarget.DOMove(dPos, tweenTimeDisappear).SetEase(easeDisappear).OnComplete(() =>
        {
            if (disAppearAffterEffect)
            {
                disAppearEnd();
                effectTarget.gameObject.SetActive(false);
            }
                
        });
    }

    /// <summary>
    /// AppearPoint returns to where the object came from; OppositeAppearPoint mirrors it through
    /// the target, so appear (1, 3) and target (2, 3) give (3, 3); None leaves the object where it
    /// is.
    /// </summary>
    Vector3 getDisAppearPosition(Vector3 appearPos, Vector3 targetPos)
    {
        Vector3 pos = effectTarget.position;
        switch (disAppearType)
        {
            case DisAppearType.AppearPoint:
                pos = appearPos;
                break;

            case DisAppearType.OppositeAppearPoint:
                var dis = targetPos - appearPos;
                pos = targetPos + dis;
                break;
        }
        return pos;
    }
}

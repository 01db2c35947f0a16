/*
 * Pans a map horizontally in world space, clamping every move between two x limits. updateBoundary
 * derives those limits from the content's local x plus and minus 768 units, mapped through the
 * parent's transform. Each public move computes a target x and passes it to moveTo, which clamps
 * it and either tweens to it or sets the position directly.
 */
using UnityEngine;
using DG.Tweening;

public class ScrollMap : MonoBehaviour {

    public RectTransform mapContent;
    /// <summary>
    /// 内容的边界的坐标
    /// </summary>
    private float m_contentMinX;
    /// <summary>
    /// 右边界的坐标
    /// </summary>
    private float m_contentMaxX;
    /// <summary>
    /// Half the span between the limits, so page 0 sits at the max limit, page 1 midway and page 2
    /// at the min limit; with limits -2 and 2, page 1 is x 0.
    /// </summary>
    private float m_pageWidth;

    void Start () {
        updateBoundary();
    }


    /// <summary>
    /// The limits are cached, so call this again if the content's local position or the parent's
    /// transform changes.
    /// </summary>
    public void updateBoundary()
    {
        var contentMinX = mapContent.localPosition.x - 768f;
        var contentMaxX = mapContent.localPosition.x + 768f;
        m_contentMinX = mapContent.parent.TransformPoint(new Vector3(contentMinX, 0, 0)).x;
        m_contentMaxX = mapContent.parent.TransformPoint(new Vector3(contentMaxX, 0, 0)).x;
        m_pageWidth = (m_contentMaxX - m_contentMinX) / 2;
    }

    public void centerTarget(float targetPosX, bool isTween, float time = 1f)
    {

        // Shifts content left by targetPosX. With content at x 1 and a target of 0.5 the result is
        // 0.5, so a child of the content at world x 0.5 ends at x 0 before clamping.
        moveTo(mapContent.position.x - targetPosX, isTween, time);

    }

    public void moveLeft(bool isTween, float time = 1f)
    {
        moveTo(m_contentMaxX, isTween, time);
    }

    public void moveToPage(int pageIndex, bool isTween, float time = 1f)
    {
        moveTo(m_contentMaxX - (m_pageWidth * pageIndex), isTween, time);
    }


    public void moveRight(bool isTween, float time = 1f)
    {
        moveTo(m_contentMinX, isTween, time);
    }

    void moveTo(float contentX, bool isTween, float time)
    {

        // Out-of-range pages land here: moveToPage(5) stops at the min limit and moveToPage(-1) at
        // the max.
        if (contentX > m_contentMaxX)
        {
            contentX = m_contentMaxX;
        }
        else if (contentX < m_contentMinX)
        {
            contentX = m_contentMinX;
        }

        if (isTween)
        {
            mapContent.DOKill();
            mapContent.DOMoveX(contentX, time);
        }
        else
        {
            mapContent.position = new Vector3(contentX, mapContent.position.y, mapContent.position.z);
        }
    }


}

// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform whose anchored position is its local x and y, with a stored size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }

        public Vector2 sizeDelta { get; set; }
    }
}

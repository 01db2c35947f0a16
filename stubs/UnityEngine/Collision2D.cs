// Stand-in for UnityEngine.Collision2D (Unity engine): what a body met, sent with OnCollisionEnter2D.
namespace UnityEngine
{
    public class Collision2D
    {
        readonly Transform m_transform;

        internal Collision2D(Transform other)
        {
            m_transform = other;
        }

        public Transform transform
        {
            get { return m_transform; }
        }
    }
}

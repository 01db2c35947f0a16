// Stand-in for UnityEngine.Rigidbody2D (Unity engine): a plain body with velocity and gravity, moved by Physics2D at each fixed step.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        const float Mass = 1f;

        internal Vector2 m_velocity;
        internal bool m_sleeping;

        public Vector2 velocity
        {
            get { return m_velocity; }
            set
            {
                m_velocity = value;
                m_sleeping = false;
            }
        }

        public float gravityScale { get; set; } = 1f;

        public bool freezeRotation { get; set; }

        public void Sleep()
        {
            m_sleeping = true;
        }

        public void WakeUp()
        {
            m_sleeping = false;
        }

        public void AddForce(Vector2 force)
        {
            m_sleeping = false;
            m_velocity = m_velocity + force * (Time.fixedDeltaTime / Mass);
        }
    }
}

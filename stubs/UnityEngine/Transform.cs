// Stand-in for UnityEngine.Transform (Unity engine): plain transform hierarchy with local and world position, rotation and scale, no renderer.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Quaternion rotation
        {
            // Read-only in this stub, unlike Unity, where rotation can also be set.
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        /// <summary>
        /// Internal in this stub, unlike Unity, where lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.m_children.Find(c => c.gameObject.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent))
                return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            if (m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null)
                p.m_children.Add(this);

            if (worldPositionStays)
            {
                position = worldPosition;
                m_localRotation = p == null ? worldRotation : Quaternion.Inverse(p.rotation) * worldRotation;
                m_localScale = p == null ? worldScale : Divide(worldScale, p.lossyScale);
            }
            if (wasActive != gameObject.activeInHierarchy)
                EngineHost.RefreshHierarchy(gameObject);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? inParent : m_parent.TransformPoint(inParent);
        }

        /// <summary>
        /// Internal in this stub, unlike Unity, where InverseTransformPoint is public.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(m_localRotation) * (inParent - m_localPosition), m_localScale);
        }

        public void Rotate(Vector3 eulers)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(eulers);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }
}

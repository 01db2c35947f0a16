// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): a list of listeners invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        List<UnityAction> m_Listeners;

        List<UnityAction> listeners
        {
            get
            {
                if (m_Listeners == null)
                    m_Listeners = new List<UnityAction>();
                return m_Listeners;
            }
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        /// <summary>
        /// Only added listeners; Unity also calls inspector-set ones.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

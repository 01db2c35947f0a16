// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): holds the inertia flag, scrolls nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public bool inertia { get; set; } = true;
    }
}

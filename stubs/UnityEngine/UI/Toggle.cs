// Stand-in for UnityEngine.UI.Toggle (Unity UI): an on/off state.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : UIBehaviour
    {
        public bool isOn { get; set; }
    }
}

// Stand-in for UnityEngine.UI.ToggleGroup (Unity UI): turns off the toggles under it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        public void SetAllTogglesOff()
        {
            foreach (Toggle toggle in GetComponentsInChildren<Toggle>(true))
                toggle.isOn = false;
        }
    }
}

// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity UI): receives OnPointerClick from the host.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

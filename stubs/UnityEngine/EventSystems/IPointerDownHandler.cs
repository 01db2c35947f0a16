// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity UI): receives OnPointerDown from the host.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

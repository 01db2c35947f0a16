// Stand-in for UnityEngine.EventSystems.IPointerUpHandler (Unity UI): receives OnPointerUp from the host.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

// Stand-in for UnityEngine.EventSystems.IBeginDragHandler (Unity UI): receives OnBeginDrag from the host.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}

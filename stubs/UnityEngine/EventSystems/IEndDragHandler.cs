// Stand-in for UnityEngine.EventSystems.IEndDragHandler (Unity UI): receives OnEndDrag from the host.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

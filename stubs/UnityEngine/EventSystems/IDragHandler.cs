// Stand-in for UnityEngine.EventSystems.IDragHandler (Unity UI): receives OnDrag from the host.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI): pointer positions in screen pixels, set by the host.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
    }
}

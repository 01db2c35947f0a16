// Stand-in for Spine.EventType (Spine runtime, Esoteric Software): named by an alias only.
namespace Spine
{
    public enum EventType { Complete }
}

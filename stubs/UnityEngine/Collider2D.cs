// Stand-in for UnityEngine.Collider2D (Unity engine): an area in the plane that Physics2D tests for overlaps.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public abstract Bounds bounds { get; }

        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds;
            Bounds b = other.bounds;
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
        }

        internal bool ContainsPoint(Vector2 point)
        {
            Bounds a = bounds;
            return point.x >= a.min.x && point.x <= a.max.x && point.y >= a.min.y && point.y <= a.max.y;
        }
    }
}

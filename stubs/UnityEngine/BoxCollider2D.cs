// Stand-in for UnityEngine.BoxCollider2D (Unity engine): an axis-aligned box of a size and offset, scaled by its transform.
using System;

namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public Vector2 offset { get; set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 position = transform.position;
                var center = new Vector3(position.x + offset.x * scale.x, position.y + offset.y * scale.y, position.z);
                return new Bounds(center, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0f));
            }
        }
    }
}

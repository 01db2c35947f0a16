// Stand-in for UnityEngine.Physics2D (Unity engine): plain 2D physics: gravity, trigger and collision enter, a body stops at a solid collider; point queries.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only bodies move. Step drops touching pairs that are no longer live, then moves each awake,
    /// active body by gravity and velocity and tests its colliders against every other live
    /// collider. s_touching keys each pair by both ids, smaller first, so an enter message is sent
    /// once per contact.
    /// </summary>
    public static class Physics2D
    {
        const float Gravity = -9.81f;

        static readonly Dictionary<(int, int), (Collider2D, Collider2D)> s_touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.ContainsPoint(point))
                    found.Add(c);
            }
            return found.ToArray();
        }

        static List<Collider2D> LiveColliders()
        {
            var found = new List<Collider2D>();
            foreach (Component c in EngineHost.s_components)
            {
                Collider2D collider = c as Collider2D;
                if (collider != null && IsLive(collider))
                    found.Add(collider);
            }
            return found;
        }

        static bool IsLive(Collider2D c)
        {
            return !c.m_destroyed && c.enabled && c.gameObject.activeInHierarchy && !c.gameObject.m_pending;
        }

        // One fixed step: each awake body falls and moves; a collider of it that starts to overlap another sends
        // OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D (both solid) to both objects, and a body that
        // overlaps a solid collider goes back to where it was, with no velocity.
        internal static void Step()
        {
            var gone = new List<(int, int)>();
            foreach (var pair in s_touching)
            {
                if (!IsLive(pair.Value.Item1) || !IsLive(pair.Value.Item2))
                    gone.Add(pair.Key);
            }
            foreach (var key in gone)
                s_touching.Remove(key);

            float dt = Time.fixedDeltaTime;
            foreach (Component c in EngineHost.s_components.ToArray())
            {
                Rigidbody2D body = c as Rigidbody2D;
                if (body == null || body.m_destroyed || body.m_sleeping || !body.gameObject.activeInHierarchy)
                    continue;
                Move(body, dt);
            }
        }

        static void Move(Rigidbody2D body, float dt)
        {
            Vector2 v = body.m_velocity;
            v.y += Gravity * body.gravityScale * dt;
            body.m_velocity = v;
            Transform t = body.transform;
            Vector3 before = t.position;
            t.position = new Vector3(before.x + v.x * dt, before.y + v.y * dt, before.z);

            Collider2D[] own = body.GetComponentsInChildren<Collider2D>();
            var entered = new List<(Collider2D, Collider2D)>();
            bool blocked = false;
            foreach (Collider2D mine in own)
            {
                if (!IsLive(mine))
                    continue;
                foreach (Collider2D other in LiveColliders())
                {
                    if (System.Array.IndexOf(own, other) >= 0)
                        continue;
                    var key = mine.m_id < other.m_id ? (mine.m_id, other.m_id) : (other.m_id, mine.m_id);
                    if (!mine.Overlaps(other))
                    {
                        if (mine.isTrigger || other.isTrigger || Separating(mine, other, t.position - before))
                            s_touching.Remove(key);
                        continue;
                    }
                    if (!mine.isTrigger && !other.isTrigger)
                        blocked = true;
                    if (!s_touching.ContainsKey(key))
                    {
                        s_touching[key] = (mine, other);
                        entered.Add((mine, other));
                    }
                }
            }
            if (blocked)
            {
                t.position = before;
                body.m_velocity = Vector2.zero;
            }
            // Only enter messages exist here, whereas Unity also sends Stay and Exit messages and
            // pushes solid bodies apart instead of restoring the old position with zero velocity.
            foreach (var (mine, other) in entered)
            {
                if (mine.isTrigger || other.isTrigger)
                {
                    EngineHost.SendMessage(mine.gameObject, "OnTriggerEnter2D", other);
                    EngineHost.SendMessage(other.gameObject, "OnTriggerEnter2D", mine);
                }
                else
                {
                    EngineHost.SendMessage(mine.gameObject, "OnCollisionEnter2D", new Collision2D(other.transform));
                    EngineHost.SendMessage(other.gameObject, "OnCollisionEnter2D", new Collision2D(mine.transform));
                }
            }
        }

        // A solid contact lasts while the body, put back short of the collider, keeps moving towards it.
        static bool Separating(Collider2D mine, Collider2D other, Vector3 moved)
        {
            Bounds now = mine.bounds;
            Bounds before = new Bounds(now.center - moved, now.size);
            Bounds o = other.bounds;
            return Gap(now, o) > Gap(before, o);
        }

        static float Gap(Bounds a, Bounds b)
        {
            float x = System.Math.Max(a.min.x - b.max.x, b.min.x - a.max.x);
            float y = System.Math.Max(a.min.y - b.max.y, b.min.y - a.max.y);
            return System.Math.Max(x, y);
        }

        internal static void Clear()
        {
            s_touching.Clear();
        }
    }
}

// Stand-in for the Unity engine's physics: axis-aligned boxes, rotation ignored. Triggers send
// Enter, Stay and Exit; MovePosition is refused by solid boxes; Raycast finds the nearest box.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// Uses size and center as world lengths and ignores the transform's scale, unlike Unity,
        /// where both are scaled by the transform; Max works the same way with the half size added.
        /// </summary>
        internal Vector3 Min(Vector3 shift) => transform.position + shift + center - size * 0.5f;

        internal Vector3 Max(Vector3 shift) => transform.position + shift + center + size * 0.5f;
    }

    /// <summary>
    /// Holds no contact data, unlike Unity's Collision, which carries the other collider, the
    /// contact points and the relative velocity.
    /// </summary>
    public class Collision { }

    public struct Ray { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;

        // Kept, but moves nothing.
        public Vector3 velocity { get; set; }

        public void MovePosition(Vector3 position)
        {
            Vector3 shift = position - transform.position;
            BoxCollider[] solid = GetComponents<BoxCollider>().Where(own => own.enabled && !own.isTrigger).ToArray();
            List<GameObject> blockers = Physics.Boxes().Where(other => other.gameObject != gameObject && !other.isTrigger
                && solid.Any(own => Physics.Overlap(own, shift, other))).Select(other => other.gameObject).Distinct().ToList();
            if (blockers.Count == 0)
            {
                transform.position = position;
            }
            foreach (GameObject blocker in blockers)
            {
                Host.Send(gameObject, "OnCollisionStay", new Collision());
                Host.Send(blocker, "OnCollisionStay", new Collision());
            }
        }
    }

    public static class Physics
    {
        // The enabled boxes of the objects in the scene.
        internal static List<BoxCollider> Boxes() => Host.objects.SelectMany(o => o.GetComponents<BoxCollider>()).Where(b => b.enabled).ToList();

        internal static bool Overlap(BoxCollider a, Vector3 shift, BoxCollider b)
        {
            Vector3 aMin = a.Min(shift), aMax = a.Max(shift), bMin = b.Min(Vector3.zero), bMax = b.Max(Vector3.zero);
            return Enumerable.Range(0, 3).All(i => aMin[i] < bMax[i] && bMin[i] < aMax[i]);
        }

        // Every overlapping pair on two objects, one of them a trigger at least, gets Enter when the
        // overlap starts, Stay on every step it lasts and Exit when it ends.
        internal static void Step()
        {
            List<BoxCollider> boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Needs no Rigidbody on either object, unlike Unity, which sends trigger
                    // messages only when at least one object of the pair has one.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, Vector3.zero, b)) now.Add((a, b));
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in now)
            {
                if (!Host.touching.Contains((a, b))) Tell(a, b, "OnTriggerEnter");
                Tell(a, b, "OnTriggerStay");
            }
            foreach ((BoxCollider a, BoxCollider b) in Host.touching.Where(p => !now.Contains(p) && boxes.Contains(p.Item1) && boxes.Contains(p.Item2)))
            {
                Tell(a, b, "OnTriggerExit");
            }
            Host.touching = now;
        }

        static void Tell(BoxCollider a, BoxCollider b, string message)
        {
            Host.Send(a.gameObject, message, b);
            Host.Send(b.gameObject, message, a);
        }

        // The nearest box along the ray, triggers included; boxes holding the origin are left out.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 unit = direction * (1 / direction.magnitude);
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider box in Boxes())
            {
                Vector3 min = box.Min(Vector3.zero), max = box.Max(Vector3.zero);
                float enter = 0, leave = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] >= min[i] && origin[i] <= max[i];
                    if (unit[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) leave = -1;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / unit[i], t2 = (max[i] - origin[i]) / unit[i];
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    leave = System.Math.Min(leave, System.Math.Max(t1, t2));
                }
                if (!inside && enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = origin + unit * enter, distance = enter, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

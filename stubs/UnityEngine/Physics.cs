// Stand-in for Unity's physics (plain own code): bodies move by their velocity, colliders are
// axis-aligned boxes, and a body is pushed out of solid colliders that have no body.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        /// <summary>
        /// No body is ever turned in this stub, so the flag changes nothing, while in Unity it
        /// stops physics from rotating the body.
        /// </summary>
        public bool freezeRotation;
    }

    public class Collision
    {
        public readonly Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public GameObject gameObject { get { return collider.gameObject; } }

        public Transform transform { get { return collider.transform; } }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }

        // The Rigidbody on this object or the nearest parent.
        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (!(rb is null))
                    {
                        return rb;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            // Rotation is not applied, so a turned box keeps its unturned extent, unlike Unity,
            // whose bounds enclose the rotated box.
            get { return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale)); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            // Contacts test this box rather than a sphere, so the box's corners touch too, unlike
            // Unity, which tests the round shape.
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(d, d, d));
            }
        }
    }

    internal static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Moves every body and pushes it out of solid colliders, then sends Enter for pairs that
        /// began to touch, Stay for touching triggers and Exit for pairs that parted.
        /// </summary>
        internal static void step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in Engine.all<Rigidbody>())
            {
                if (rb.useGravity)
                {
                    rb.velocity += gravity * dt;
                }
                rb.transform.position += rb.velocity * dt;
            }
            List<Collider> colliders = Engine.all<Collider>();
            colliders.Sort((a, b) => a.id - b.id);
            foreach (Collider a in colliders)
            {
                foreach (Collider b in colliders)
                {
                    // Only a body against a collider with no body is separated, so two bodies
                    // overlap and still get Enter, unlike Unity, which pushes them apart.
                    if (!a.isTrigger && !b.isTrigger && !(a.body is null) && b.body is null)
                    {
                        push(a.body, a.bounds, b.bounds);
                    }
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.body, rb = b.body;
                    if ((ra is null && rb is null) || ReferenceEquals(ra, rb) || !overlap(a.bounds, b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        message(a, b, "Enter");
                    }
                    else if (a.isTrigger || b.isTrigger)
                    {
                        // OnCollisionStay is never sent here, only OnTriggerStay, unlike Unity,
                        // which sends both.
                        message(a, b, "Stay");
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && live(a) && live(b))
                {
                    message(a, b, "Exit");
                }
            }
            touching = now;
        }

        // Moves the body out along the axis of least overlap and stops its velocity into the other.
        private static void push(Rigidbody rb, Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center;
            Vector3 s = (a.size + b.size) * 0.5f;
            float x = s.x - System.Math.Abs(d.x), y = s.y - System.Math.Abs(d.y), z = s.z - System.Math.Abs(d.z);
            float depth = System.Math.Min(x, System.Math.Min(y, z));
            if (depth <= 0)
            {
                return;
            }
            Vector3 n = depth == x ? new Vector3(d.x < 0 ? -1 : 1, 0, 0) : depth == y ? new Vector3(0, d.y < 0 ? -1 : 1, 0) : new Vector3(0, 0, d.z < 0 ? -1 : 1);
            rb.transform.position += n * depth;
            float into = rb.velocity.x * n.x + rb.velocity.y * n.y + rb.velocity.z * n.z;
            if (into < 0)
            {
                rb.velocity -= n * into;
            }
        }

        private static bool live(Collider c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && c.gameObject.live;
        }

        private static bool overlap(Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center;
            Vector3 s = (a.size + b.size) * 0.5f;
            return System.Math.Abs(d.x) <= s.x + 1e-4f && System.Math.Abs(d.y) <= s.y + 1e-4f && System.Math.Abs(d.z) <= s.z + 1e-4f;
        }

        private static void message(Collider a, Collider b, string phase)
        {
            if (!live(a) || !live(b))
            {
                return;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            sendTo(a, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)b : new Collision(b));
            sendTo(b, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)a : new Collision(a));
        }

        private static void sendTo(Collider c, string name, object arg)
        {
            foreach (Component comp in c.gameObject.components.ToArray())
            {
                if (comp is MonoBehaviour mb && Engine.usable(mb))
                {
                    Engine.send(mb, name, arg);
                }
            }
        }
    }
}

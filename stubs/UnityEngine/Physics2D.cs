// Stand-in for the Unity engine, which can't run here: plain 2D box physics, stepped once a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>
        /// The force acts for one physics step of Unity's (0.02 s) on a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// A box: size and offset from the object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;

        internal bool Touches(Vector2 lo, Vector2 hi)
        {
            return min.x <= hi.x && lo.x <= max.x && min.y <= hi.y && lo.y <= max.y;
        }
    }

    /// <summary>
    /// What a script is told of a solid contact: the other object and its collider.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        internal Collision2D(Collider2D other)
        {
            collider = other;
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The colliders that the box touches; the angle is not used.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c.Touches(point - size * 0.5f, point + size * 0.5f))
                    found.Add(c);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Moves each body by its velocity under gravity, stops a falling body on a solid collider that
        /// has no body, then tells both sides of each contact that has a body: Enter and Exit for solid
        /// contacts, Stay and Exit for trigger contacts.
        /// </summary>
        internal static void Step()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                rb.velocity.y += gravity * rb.gravityScale * Time.deltaTime;
                Vector3 p = rb.transform.position + (Vector3)(rb.velocity * Time.deltaTime);
                foreach (Collider2D c in colliders)
                {
                    if (c.gameObject != rb.gameObject || c.isTrigger)
                        continue;
                    foreach (Collider2D ground in colliders)
                    {
                        if (ground.isTrigger || ground.GetComponent<Rigidbody2D>() != null)
                            continue;
                        float top = ground.max.y;
                        float bottom = p.y + c.offset.y - c.size.y / 2;
                        bool above = c.min.y >= top && c.min.x < ground.max.x && ground.min.x < c.max.x;
                        if (rb.velocity.y < 0 && above && bottom < top)
                        {
                            p.y = top - c.offset.y + c.size.y / 2;
                            rb.velocity.y = 0;
                        }
                    }
                }
                rb.transform.position = p;
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool bodied = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (a.gameObject == b.gameObject || !bodied || !a.Touches(b.min, b.max))
                        continue;
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                        Tell(a, b, "OnTriggerStay2D");
                    else if (!contacts.Contains((a, b)))
                        Tell(a, b, "OnCollisionEnter2D");
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts)
            {
                if (!now.Contains((a, b)))
                    Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            a.gameObject.SendMessage(message, trigger ? b : new Collision2D(b));
            b.gameObject.SendMessage(message, trigger ? a : new Collision2D(a));
        }
    }
}

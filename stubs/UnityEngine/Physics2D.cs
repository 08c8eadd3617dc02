// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies fall under gravity and
// rest on top of enabled solid colliders; colliders overlap as axis-aligned boxes (rotation and scale
// are not applied), and a pair with a trigger sends OnTriggerEnter2D/OnTriggerExit2D to both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Vector2 Extent { get; }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
        internal float Bottom { get { return Center.y - Extent.y / 2f; } }
        internal float Top { get { return Center.y + Extent.y / 2f; } }

        internal bool OverlapsHorizontally(Collider2D other)
        {
            return Mathf.Abs(Center.x - other.Center.x) * 2f < Extent.x + other.Extent.x;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Extent { get { return size; } }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Extent { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extent { get { return new Vector2(radius * 2f, radius * 2f); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        internal bool resting;

        /// <summary>
        /// No mass is used here: the force times the frame time is added straight to the velocity.
        /// In Unity the default force mode divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; }

        /// <summary>True while the body rests on a solid collider.</summary>
        public bool IsTouchingLayers() { return resting; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static readonly List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            if (dt > 0f) foreach (Rigidbody2D body in Engine.bodies.ToArray()) Move(body, dt);
            Triggers();
        }

        static void Move(Rigidbody2D body, float dt)
        {
            if (!body.gameObject.activeInHierarchy) return;
            body.velocity = body.velocity + gravity * body.gravityScale * dt;
            body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            body.resting = false;
            if (body.velocity.y > 0f) return;
            foreach (Collider2D own in body.GetComponents<Collider2D>())
            {
                if (own.isTrigger || !own.Live) continue;
                foreach (Collider2D ground in Engine.colliders)
                {
                    if (ground.isTrigger || !ground.Live || ground.gameObject == body.gameObject || !own.OverlapsHorizontally(ground)) continue;
                    float depth = ground.Top - own.Bottom;
                    if (depth >= -0.01f && depth <= -body.velocity.y * dt + 0.05f)
                    {
                        body.transform.position = body.transform.position + new Vector3(0f, depth, 0f);
                        body.velocity = new Vector2(body.velocity.x, 0f);
                        body.resting = true;
                    }
                }
            }
        }

        struct Box
        {
            public Collider2D collider;
            public float left, right, bottom, top;
        }

        static void Triggers()
        {
            // Bounds are taken once a step; only pairs in which some behaviour can hear the message are looked at.
            List<Box> live = new List<Box>();
            foreach (Collider2D c in Engine.colliders)
            {
                if (!c.Live) continue;
                Vector2 center = c.Center, extent = c.Extent;
                live.Add(new Box { collider = c, left = center.x - extent.x / 2f, right = center.x + extent.x / 2f, bottom = center.y - extent.y / 2f, top = center.y + extent.y / 2f });
            }
            // Kept in a list as well, so that the messages go out in the same order on every run.
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            HashSet<(Collider2D, Collider2D)> found = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                Box r = live[i];
                if (!Listens(r.collider.gameObject)) continue;
                for (int j = 0; j < live.Count; j++)
                {
                    Box o = live[j];
                    if (i == j || !(r.collider.isTrigger || o.collider.isTrigger) || r.collider.gameObject == o.collider.gameObject) continue;
                    if (r.left < o.right && o.left < r.right && r.bottom < o.top && o.bottom < r.top)
                    {
                        (Collider2D, Collider2D) pair = i < j ? (r.collider, o.collider) : (o.collider, r.collider);
                        if (found.Add(pair)) now.Add(pair);
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(contacts);
            foreach ((Collider2D a, Collider2D b) in now)
                if (!before.Contains((a, b))) { Send(a, b, "OnTriggerEnter2D"); Send(b, a, "OnTriggerEnter2D"); }
            foreach ((Collider2D a, Collider2D b) in contacts)
                if (!found.Contains((a, b))) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
            contacts.Clear();
            contacts.AddRange(now);
        }

        static readonly Dictionary<Type, bool> listeners = new Dictionary<Type, bool>();

        static bool Listens(GameObject go)
        {
            foreach (Component c in go.components)
            {
                Type t = c.GetType();
                if (!listeners.TryGetValue(t, out bool listens))
                    listeners[t] = listens = c is MonoBehaviour && (Engine.FindMethod(t, "OnTriggerEnter2D", 1) != null || Engine.FindMethod(t, "OnTriggerExit2D", 1) != null);
                if (listens) return true;
            }
            return false;
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in to.GetComponents<MonoBehaviour>())
                if (b.awoken && !b.destroyed) Engine.Call(b, message, other);
        }
    }
}

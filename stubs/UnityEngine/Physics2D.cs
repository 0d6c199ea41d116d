// Stand-in for the Unity engine: plain 2D physics. Bodies move by their velocity (with gravity and forces unless
// kinematic); circles and axis-aligned boxes that begin to overlap get OnTriggerEnter2D or OnCollisionEnter2D.
// No collision response (plain, runs without Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [NonSerialized] public Vector2 velocity;
        [NonSerialized] private Vector2 force;

        public bool isKinematic;
        public float gravityScale = 1f;

        // Bound to the transform.
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // A force for the next step (ForceMode2D.Force), on a body of mass 1.
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        internal void Step(float dt)
        {
            if (!isKinematic) velocity += (Physics2D.gravity * gravityScale + force) * dt;
            force = Vector2.zero;
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // The centre in the world: the offset scaled by the object's scale, rotation left out.
        internal Vector2 center
        {
            get { return (Vector2)transform.position + (Vector2)Vector3.Scale(offset, transform.lossyScale); }
        }

        // The Rigidbody2D on this object or the nearest parent.
        internal Rigidbody2D body
        {
            get
            {
                Transform t = transform;
                while (t is not null && t.gameObject.GetComponent<Rigidbody2D>() is null) t = t.parentField;
                return t is null ? null : t.gameObject.GetComponent<Rigidbody2D>();
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get { return radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 halfSize
        {
            get { return new Vector2(Math.Abs(size.x * transform.lossyScale.x), Math.Abs(size.y * transform.lossyScale.y)) / 2f; }
        }
    }

    // What OnCollisionEnter2D is told: the other collider and its object.
    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        private static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(collider1, collider2));
            else ignored.Remove(Key(collider1, collider2));
        }

        private static (int, int) Key(Collider2D a, Collider2D b)
        {
            return a.id < b.id ? (a.id, b.id) : (b.id, a.id);
        }

        // One fixed step: moves the bodies, then reports the pairs that begin to overlap (not two static
        // colliders, nor two on the same body, nor an ignored pair).
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy || !go.inScene) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D) ((Rigidbody2D)c).Step(dt);
                    if (c is Collider2D && ((Collider2D)c).enabled) colliders.Add((Collider2D)c);
                }
            }
            List<Rigidbody2D> bodies = colliders.ConvertAll(c => c.body);
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<Collider2D[]> began = new List<Collider2D[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (int, int) key = Key(colliders[i], colliders[j]);
                    if (ReferenceEquals(bodies[i], bodies[j]) || ignored.Contains(key) || !Overlap(colliders[i], colliders[j])) continue;
                    now.Add(key);
                    if (!touching.Contains(key)) began.Add(new[] { colliders[i], colliders[j] });
                }
            }
            touching = now;
            foreach (Collider2D[] pair in began)
            {
                if (!Array.TrueForAll(pair, c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy) || ignored.Contains(Key(pair[0], pair[1]))) continue;
                bool trigger = pair[0].isTrigger || pair[1].isTrigger;
                Tell(pair[0], trigger ? (object)pair[1] : new Collision2D(pair[1]));
                Tell(pair[1], trigger ? (object)pair[0] : new Collision2D(pair[0]));
            }
        }

        // To every behaviour of the collider's object, disabled ones too, as in Unity.
        private static void Tell(Collider2D to, object other)
        {
            foreach (Component c in to.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour) Host.Send((MonoBehaviour)c, other is Collision2D ? "OnCollisionEnter2D" : "OnTriggerEnter2D", other);
            }
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D && b is CircleCollider2D) return Overlap(b, a);
            Vector2 ca = a.center, cb = b.center;
            CircleCollider2D circle = a as CircleCollider2D;
            if (circle != null && b is CircleCollider2D)
            {
                float r = circle.worldRadius + ((CircleCollider2D)b).worldRadius;
                return (ca - cb).sqrMagnitude <= r * r;
            }
            Vector2 hb = ((BoxCollider2D)b).halfSize;
            if (circle == null)
            {
                Vector2 ha = ((BoxCollider2D)a).halfSize;
                return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;
            }
            Vector2 d = new Vector2(Math.Clamp(ca.x, cb.x - hb.x, cb.x + hb.x), Math.Clamp(ca.y, cb.y - hb.y, cb.y + hb.y)) - ca;
            return d.sqrMagnitude <= circle.worldRadius * circle.worldRadius;
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
            gravity = new Vector2(0f, -9.81f);
        }
    }
}

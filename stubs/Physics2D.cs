// Stand-in for Unity's 2D physics (UnityEngine): plain boxes without rotation, gravity, stopping against
// solid colliders, trigger entries and box casts, as DESIGN.md describes them. Not Unity's physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    /// <summary>A box of size around its transform's position plus offset; the layer is its GameObject's.</summary>
    public class Collider2D : Component
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        /// <summary>Min x, min y, max x, max y.</summary>
        internal float[] Box()
        {
            var p = transform.position;
            float x = p.x + offset.x, y = p.y + offset.y;
            return new[] { x - size.x / 2, y - size.y / 2, x + size.x / 2, y + size.y / 2 };
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Skin = 1e-4f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add((collider1, collider2)); else ignored.Remove((collider1, collider2));
        }

        static bool Ignored(Collider2D a, Collider2D b) => ignored.Contains((a, b)) || ignored.Contains((b, a));

        /// <summary>Touching edges don't overlap.</summary>
        static bool Overlap(float[] a, float[] b) =>
            a[0] < b[2] - Skin && b[0] < a[2] - Skin && a[1] < b[3] - Skin && b[1] < a[3] - Skin;

        static List<Collider2D> Colliders() => Host.Live().SelectMany(g => g.components).OfType<Collider2D>().ToList();

        /// <summary>The nearest collider on a layer in the mask that the box meets from origin over distance.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float[] box = { origin.x - size.x / 2, origin.y - size.y / 2, origin.x + size.x / 2, origin.y + size.y / 2 };
            float[] dir = { direction.x, direction.y };
            float nearest = float.MaxValue;
            foreach (var collider in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var other = collider.Box();
                float enter = 0, exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (dir[axis] == 0)
                    {
                        if (box[axis] >= other[axis + 2] - Skin || other[axis] >= box[axis + 2] - Skin) enter = float.MaxValue;
                        continue;
                    }
                    float t0 = (other[axis] - box[axis + 2]) / dir[axis], t1 = (other[axis + 2] - box[axis]) / dir[axis];
                    enter = Math.Max(enter, Math.Min(t0, t1));
                    exit = Math.Min(exit, Math.Max(t0, t1));
                }
                if (enter < exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        /// <summary>Dynamic bodies fall and move, stopping against solid colliders; then trigger entries are sent.</summary>
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var bodies = Host.Live().SelectMany(g => g.components).OfType<Rigidbody2D>().ToList();
            foreach (var body in bodies.Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                body.linearVelocity.y += Gravity * body.gravityScale * dt;
                var collider = body.GetComponent<Collider2D>();
                if (Move(body, collider, 0, body.linearVelocity.x * dt, colliders)) body.linearVelocity.x = 0;
                if (Move(body, collider, 1, body.linearVelocity.y * dt, colliders)) body.linearVelocity.y = 0;
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var collider in bodies.Select(b => b.GetComponent<Collider2D>()).Where(c => c != null))
                foreach (var trigger in colliders.Where(t => t.isTrigger && t.gameObject != collider.gameObject && Overlap(collider.Box(), t.Box())))
                {
                    now.Add((collider, trigger));
                    if (!touching.Contains((collider, trigger)))
                        foreach (var c in trigger.gameObject.components.ToList()) Host.Send(c, "OnTriggerEnter2D", collider);
                }
            touching = now;
        }

        /// <summary>Moves the body along one axis; true when a solid collider stopped it.</summary>
        static bool Move(Rigidbody2D body, Collider2D collider, int axis, float delta, List<Collider2D> colliders)
        {
            bool stopped = false;
            if (collider != null && !collider.isTrigger)
            {
                var box = collider.Box();
                var swept = (float[])box.Clone();
                if (delta > 0) swept[axis + 2] += delta; else swept[axis] += delta;
                foreach (var other in colliders)
                {
                    var b = other.Box();
                    if (other.isTrigger || other.gameObject == body.gameObject || Ignored(collider, other) || Overlap(box, b) || !Overlap(swept, b)) continue;
                    delta = delta > 0 ? Math.Min(delta, b[axis] - box[axis + 2]) : Math.Max(delta, b[axis + 2] - box[axis]);
                    stopped = true;
                }
            }
            var position = body.position;
            if (axis == 0) position.x += delta; else position.y += delta;
            body.position = position;
            return stopped;
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }
    }
}

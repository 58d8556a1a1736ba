// Stands in for Unity's 2D physics: falling bodies, boxes that stop them, overlap queries and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;

        internal void Step(List<Collider2D> walls)
        {
            // Every body weighs one unit of mass, so a force adds its own size to the velocity each second.
            velocity += (Physics2D.gravity * gravityScale + force) * Time.deltaTime;
            force = default;
            Move(velocity.x * Time.deltaTime, 0, walls);
            Move(0, velocity.y * Time.deltaTime, walls);
        }

        /// <summary>
        /// Moves along one axis; a solid box that runs into a wall is set back against it and stops that way.
        /// </summary>
        void Move(float dx, float dy, List<Collider2D> walls)
        {
            var p = transform.position;
            transform.position = new Vector3(p.x + dx, p.y + dy, p.z);
            var box = GetComponent<BoxCollider2D>();
            if (!box || box.isTrigger)
            {
                return;
            }
            // The skin keeps a box that rests on the floor from counting as stuck in it.
            foreach (var wall in walls.Where(w => Physics2D.Overlap(box.min, box.max, w.min, w.max, -1e-4f)))
            {
                p = transform.position;
                var half = box.size * 0.5f;
                if (dx != 0)
                {
                    p.x = dx > 0 ? wall.min.x - half.x : wall.max.x + half.x;
                    velocity.x = 0;
                }
                else
                {
                    p.y = dy > 0 ? wall.min.y - half.y : wall.max.y + half.y;
                    velocity.y = 0;
                }
                transform.position = p;
            }
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract Vector2 min { get; }

        internal abstract Vector2 max { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);

        internal override Vector2 min => (Vector2)transform.position + size * -0.5f;

        internal override Vector2 max => (Vector2)transform.position + size * 0.5f;
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> touching = new();

        /// <summary>
        /// The first collider on the mask's layers that the circle reaches, else null.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => First(layerMask, c =>
        {
            float dx = point.x - Math.Clamp(point.x, c.min.x, c.max.x), dy = point.y - Math.Clamp(point.y, c.min.y, c.max.y);
            return dx * dx + dy * dy < radius * radius;
        });

        /// <summary>
        /// The first collider on the mask's layers inside the rectangle with these corners, else null.
        /// </summary>
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask) => First(layerMask, c => Overlap(
            new(MathF.Min(pointA.x, pointB.x), MathF.Min(pointA.y, pointB.y)),
            new(MathF.Max(pointA.x, pointB.x), MathF.Max(pointA.y, pointB.y)), c.min, c.max));

        static Collider2D First(int layerMask, Func<Collider2D, bool> hit) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && hit(c));

        internal static bool Overlap(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax, float margin = 0) =>
            aMin.x < bMax.x + margin && bMin.x < aMax.x + margin && aMin.y < bMax.y + margin && bMin.y < aMax.y + margin;

        /// <summary>
        /// Moves the bodies, which only colliders without a body of their own stop, then sends
        /// OnTriggerEnter2D to both sides of each trigger overlap that is new this step.
        /// </summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var walls = colliders.Where(c => !c.isTrigger && !c.GetComponent<Rigidbody2D>()).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(walls);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
            {
                foreach (var b in colliders.Where(b => b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger)))
                {
                    if (Overlap(a.min, a.max, b.min, b.max) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter2D", b));
                    }
                }
            }
            touching = now;
        }
    }
}

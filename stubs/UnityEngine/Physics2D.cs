// Stand-in for the Unity engine's 2D physics: box and circle colliders (axis-aligned, rotation ignored), tilemap
// colliders solid cell by cell, Rigidbody2D moved by its velocity each physics step but never into a solid
// collider, trigger messages (OnTriggerEnter2D/Stay2D/Exit2D) to both sides, OverlapCircleAll and Raycast.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    /// <summary>
    /// Bodies move only in Step. Each move is swept in steps of 0.02 units and, when blocked,
    /// slides along one axis or stops. Solid colliders that touch get no message, unlike Unity,
    /// which calls OnCollisionEnter2D on them.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only AddForce and scripts change velocity. There is no gravity or drag, unlike a dynamic
        /// Rigidbody2D in Unity, which falls under gravity by default.
        /// </summary>
        public Vector2 velocity;
        public float mass = 1;
        internal Vector2? moveTo;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 position) { moveTo = position; }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Vector2 Center(Vector2 shift) => (Vector2)transform.TransformPoint(offset) + shift;
        /// <summary>The world boxes (or one circle) that make up this collider.</summary>
        internal abstract IEnumerable<(Vector2 min, Vector2 max)> Boxes(Vector2 shift, Vector2 areaMin, Vector2 areaMax);
        internal virtual float Radius => -1;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override IEnumerable<(Vector2 min, Vector2 max)> Boxes(Vector2 shift, Vector2 areaMin, Vector2 areaMax)
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2, c = Center(shift);
            yield return (c - half, c + half);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] internal float radius = 0.5f;
        internal override float Radius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        internal override IEnumerable<(Vector2 min, Vector2 max)> Boxes(Vector2 shift, Vector2 areaMin, Vector2 areaMax)
        {
            Vector2 c = Center(shift), r = new Vector2(Radius, Radius);
            yield return (c - r, c + r);
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

        static bool Overlap(Collider2D a, Vector2 shiftA, Collider2D b)
        {
            if (a.Radius >= 0 && b.Radius >= 0)
                return (a.Center(shiftA) - b.Center(Vector2.zero)).magnitude < a.Radius + b.Radius;
            foreach (var ba in a.Boxes(shiftA, Vector2.zero, Vector2.zero))
                foreach (var bb in b.Boxes(Vector2.zero, ba.min, ba.max))
                {
                    if (a.Radius >= 0 && !CircleBox(a.Center(shiftA), a.Radius, bb)) continue;
                    if (b.Radius >= 0 && !CircleBox(b.Center(Vector2.zero), b.Radius, ba)) continue;
                    if (ba.min.x < bb.max.x && bb.min.x < ba.max.x && ba.min.y < bb.max.y && bb.min.y < ba.max.y) return true;
                }
            return false;
        }

        static bool CircleBox(Vector2 c, float r, (Vector2 min, Vector2 max) box)
        {
            Vector2 p = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
            return (p - c).magnitude < r;
        }

        /// <summary>One physics step: bodies move, then trigger contacts start, stay or end.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            foreach (Rigidbody2D rb in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                Vector2 from = rb.transform.position;
                Vector2 to = rb.moveTo ?? from + rb.velocity * dt;
                rb.moveTo = null;
                if (to == from) continue;
                var own = all.Where(c => !c.isTrigger && c.attachedRigidbody == rb).ToList();
                var solid = all.Where(c => !c.isTrigger && c.attachedRigidbody != rb && !own.Any(o => Overlap(o, Vector2.zero, c))).ToList();
                bool Free(Vector2 p) => !own.Any(o => solid.Any(s => Overlap(o, p - from, s)));
                // Swept in small steps; a blocked step slides along one axis or stops there.
                Vector2 at = from;
                int steps = Mathf.CeilToInt((to - from).magnitude / 0.02f);
                Vector2 step = (to - from) / steps;
                for (int i = 0; i < steps; i++)
                {
                    Vector2 next = at + step;
                    if (Free(next)) at = next;
                    else if (step.x != 0 && Free(new Vector2(next.x, at.y))) at = new Vector2(next.x, at.y);
                    else if (step.y != 0 && Free(new Vector2(at.x, next.y))) at = new Vector2(at.x, next.y);
                    else break;
                }
                rb.position = at;
            }

            all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (Overlap(a, Vector2.zero, b)) now.Add((a, b));
                }
            foreach (var pair in now) Send(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList()) Send(pair, "OnTriggerExit2D");
            contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && g.activeInHierarchy) Engine.Call(mb, message, other);
        }

        /// <summary>
        /// The default layerMask of -1 includes every layer, Ignore Raycast too, unlike Unity,
        /// whose default for OverlapCircleAll and Raycast leaves that layer out.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            var probe = new GameObject("probe") { asset = true };
            Engine.roots.Remove(probe);
            probe.transform.position = point;
            var circle = new CircleCollider2D { radius = radius };
            circle.gameObject = probe;
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(circle, Vector2.zero, c)).ToArray();
        }

        /// <summary>The nearest collider on the ray; one that holds the origin is hit at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
        {
            direction = direction.normalized;
            // The ray is sampled every 0.01 units and cut off at 1000. A collider thinner than one
            // step can be missed, and the hit point can lie up to a step past the surface, unlike
            // Unity's exact cast, which has no length cap.
            float step = 0.01f, max = Mathf.Min(distance, 1000);
            var candidates = Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
            for (float d = 0; d <= max + 1e-6f; d += step)
            {
                Vector2 p = origin + direction * Mathf.Min(d, max);
                foreach (Collider2D c in candidates)
                    if (Contains(c, p)) return new RaycastHit2D { collider = c, point = p };
            }
            return new RaycastHit2D();
        }

        /// <summary>The scene's fixed walls: live non-trigger colliders with no Rigidbody2D (A* scans them).</summary>
        internal static List<Collider2D> Walls() => Colliders().Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();

        internal static bool Contains(Collider2D c, Vector2 p)
        {
            if (c.Radius >= 0) return (c.Center(Vector2.zero) - p).magnitude <= c.Radius;
            return c.Boxes(Vector2.zero, p, p).Any(b => p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y);
        }
    }
}

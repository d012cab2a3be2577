// Stand-in for the Unity engine: plain 2D physics. Dynamic bodies move by their velocity (no
// gravity), bounce elastically off solid colliders, and trigger and collision enter messages go to
// both sides (the collider's object, and its body's object when that is another one).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Step moves the Rigidbody2D of each active game object by its velocity. It then tests pairs
    /// of enabled colliders, pushes the dynamic side out along the overlap normal and reflects its
    /// velocity. It keeps the set of touching pairs so that enter messages go out only on the first
    /// step of contact. Unlike Unity, two dynamic bodies never collide with each other.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        internal Vector2 force;

        // As ForceMode2D.Force: applied over the next physics step.
        public void AddForce(Vector2 f) { force += f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal Vector2 center { get { return transform.position; } }
        public virtual Bounds bounds { get { return new Bounds(center, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                // The box stays axis-aligned and ignores the object's rotation, whereas Unity
                // turns a BoxCollider2D with its transform.
                Vector3 s = transform.lossyScale;
                return new Bounds(center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }

        public override Bounds bounds
        {
            get { float d = worldRadius * 2; return new Bounds(center, new Vector3(d, d, 0)); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            var colliders = new List<(Collider2D c, Rigidbody2D body)>();
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    // Mass is ignored, so a force changes velocity by force times dt, as it would
                    // for a Unity body of mass 1.
                    if (!body.isKinematic) body.velocity += body.force * dt;
                    body.force = Vector2.zero;
                    body.transform.position += (Vector3)(body.velocity * dt);
                }
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled) colliders.Add((col, col.attachedRigidbody));
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = 0; j < colliders.Count; j++)
                {
                    var (a, ba) = colliders[i];
                    var (b, bb) = colliders[j];
                    // Each pair once, led by a side with a body; never one body against itself or
                    // two dynamic bodies.
                    if (ba == null || ba == bb || (bb != null && j < i) || (!ba.isKinematic && bb != null && !bb.isKinematic)) continue;
                    if (!Overlap(a, b, out Vector2 normal, out float depth)) continue;
                    if (a.destroyed || b.destroyed) continue;
                    now.Add((a, b));
                    bool entered = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!entered) continue;
                        Tell(a, ba, "OnTriggerEnter2D", b);
                        Tell(b, bb, "OnTriggerEnter2D", a);
                        continue;
                    }
                    Rigidbody2D moving = !ba.isKinematic ? ba : bb != null && !bb.isKinematic ? bb : null;
                    if (moving == null) continue;
                    if (moving == bb) normal = -normal;
                    moving.transform.position += (Vector3)(normal * depth);
                    float into = Vector2.Dot(moving.velocity, normal);
                    if (into < 0) moving.velocity -= 2 * into * normal;
                    if (!entered) continue;
                    Tell(a, ba, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Tell(b, bb, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            touching = now;
        }

        static void Tell(Collider2D c, Rigidbody2D body, string message, object arg)
        {
            Send(c.gameObject, message, arg);
            if (body != null && body.gameObject != c.gameObject) Send(body.gameObject, message, arg);
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.awoken && !go.destroyed) Engine.Send(mb, message, arg);
        }

        // Whether a overlaps b, with the normal that pushes a out of b and the depth to push.
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            normal = Vector2.zero;
            depth = 0;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = ca.center - cb.center;
                float dist = d.magnitude, r = ca.worldRadius + cb.worldRadius;
                if (dist >= r) return false;
                normal = dist > 0 ? d / dist : Vector2.up;
                depth = r - dist;
                return true;
            }
            if (a is CircleCollider2D circle) return CircleBox(circle, b.bounds, out normal, out depth);
            if (b is CircleCollider2D circleB)
            {
                bool hit = CircleBox(circleB, a.bounds, out normal, out depth);
                normal = -normal;
                return hit;
            }
            Bounds ab = a.bounds, bbox = b.bounds;
            float dx = ab.extents.x + bbox.extents.x - Mathf.Abs(ab.center.x - bbox.center.x);
            float dy = ab.extents.y + bbox.extents.y - Mathf.Abs(ab.center.y - bbox.center.y);
            if (dx <= 0 || dy <= 0) return false;
            if (dx < dy) { normal = new Vector2(Mathf.Sign(ab.center.x - bbox.center.x), 0); depth = dx; }
            else { normal = new Vector2(0, Mathf.Sign(ab.center.y - bbox.center.y)); depth = dy; }
            return true;
        }

        static bool CircleBox(CircleCollider2D c, Bounds box, out Vector2 normal, out float depth)
        {
            Vector2 p = c.center, min = box.min, max = box.max;
            float r = c.worldRadius;
            Vector2 closest = new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
            Vector2 d = p - closest;
            float dist = d.magnitude;
            normal = Vector2.zero;
            depth = 0;
            if (dist >= r) return false;
            if (dist > 0)
            {
                normal = d / dist;
                depth = r - dist;
                return true;
            }
            // The centre is inside the box: out through the nearest side.
            float left = p.x - min.x, right = max.x - p.x, down = p.y - min.y, up = max.y - p.y;
            float least = Mathf.Min(Mathf.Min(left, right), Mathf.Min(down, up));
            normal = least == left ? Vector2.left : least == right ? Vector2.right : least == down ? Vector2.down : Vector2.up;
            depth = least + r;
            return true;
        }
    }
}

// Stand-in for the Unity engine: physics-lite (Rigidbody velocity, sphere and box colliders, trigger and
// collision messages between overlapping colliders; no collision response, no gravity).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each PhysicsWorld.Step first moves non-kinematic bodies by velocity times dt. It then
    /// rebuilds shapes from usable colliders and finds overlapping pairs with a sweep along x.
    /// Comparing those pairs with the previous step's pairs decides whether Enter, Stay or Exit is
    /// sent.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>
        /// Starts false and moves nothing, unlike Unity, where it starts true and applies gravity.
        /// </summary>
        public bool useGravity;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
    }

    /// <summary>Steps once per frame while timeScale &gt; 0: moves bodies, then sends Enter/Stay/Exit for overlapping pairs.</summary>
    /// <summary>The layer collision matrix of the project's physics settings.</summary>
    public static class Physics
    {
        internal static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }
    }

    static class PhysicsWorld
    {
        struct Shape
        {
            public Collider c;
            public Rigidbody rb;
            public Vector3 center, ext;
            public float radius, lo, hi;
            public bool sphere;
        }

        struct Pair
        {
            public Collider a, b;
            public bool trigger;
        }

        static readonly List<Shape> shapes = new List<Shape>();
        static Dictionary<long, Pair> previous = new Dictionary<long, Pair>();

        internal static void Clear () { previous.Clear(); shapes.Clear(); }

        static bool Usable (Collider c) { return !c.destroyed && c.enabled && !c.go.asset && c.go.activeInHierarchy; }

        internal static void Step (float dt)
        {
            List<Rigidbody> bodies = Engine.bodies;
            for (int i = 0; i < bodies.Count; i++)
            {
                Rigidbody rb = bodies[i];
                if (rb.destroyed || rb.isKinematic || rb.go.asset || !rb.go.activeInHierarchy) continue;
                Vector3 v = rb.velocity;
                if (v.x != 0f || v.y != 0f || v.z != 0f) rb.transform.position = rb.transform.position + v * dt;
            }
            shapes.Clear();
            List<Collider> colliders = Engine.colliders;
            for (int i = 0; i < colliders.Count; i++)
            {
                if (Usable(colliders[i])) shapes.Add(MakeShape(colliders[i]));
            }
            // Sorted by their lowest x, so each one meets only those that start before it ends.
            shapes.Sort((p, q) => p.lo < q.lo ? -1 : p.lo > q.lo ? 1 : p.c.id.CompareTo(q.c.id));
            Dictionary<long, Pair> current = new Dictionary<long, Pair>();
            int n = shapes.Count;
            for (int i = 0; i < n; i++)
            {
                Shape a = shapes[i];
                for (int j = i + 1; j < n; j++)
                {
                    Shape b = shapes[j];
                    if (b.lo > a.hi) break;
                    bool trigger = a.c.isTrigger || b.c.isTrigger;
                    // Trigger pairs pass here even when neither side has a Rigidbody. Unity sends
                    // trigger messages only when at least one side has one.
                    if (!trigger && a.rb == null && b.rb == null) continue;
                    if (a.c.go == b.c.go || a.rb != null && a.rb == (object)b.rb) continue;
                    if (Physics.ignored[a.c.go.layer, b.c.go.layer]) continue;
                    if (!Overlap(a, b)) continue;
                    int ia = a.c.id, ib = b.c.id;
                    long key = ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
                    current[key] = new Pair { a = a.c, b = b.c, trigger = trigger };
                }
            }
            Dictionary<long, Pair> before = previous;
            previous = current;
            foreach (KeyValuePair<long, Pair> kv in current)
            {
                bool stay = before.ContainsKey(kv.Key);
                Pair p = kv.Value;
                if (p.trigger) Notify(p, stay ? "OnTriggerStay" : "OnTriggerEnter");
                else Notify(p, stay ? "OnCollisionStay" : "OnCollisionEnter");
            }
            foreach (KeyValuePair<long, Pair> kv in before)
            {
                Pair p = kv.Value;
                if (current.ContainsKey(kv.Key) || !Usable(p.a) || !Usable(p.b)) continue;
                Notify(p, p.trigger ? "OnTriggerExit" : "OnCollisionExit");
            }
        }

        static Shape MakeShape (Collider c)
        {
            Transform t = c.transform;
            Vector3 s = t.lossyScale;
            s = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
            Shape shape = new Shape { c = c, rb = c.attachedRigidbody };
            if (c is SphereCollider sc)
            {
                shape.sphere = true;
                shape.center = t.TransformPoint(sc.center);
                shape.radius = sc.radius * System.Math.Max(s.x, System.Math.Max(s.y, s.z));
            }
            else if (c is BoxCollider bc)
            {
                shape.center = t.TransformPoint(bc.center);
                Vector3 h = Vector3.Scale(bc.size, s) * 0.5f;
                Quaternion r = t.rotation;
                // A rotated box becomes the world-axis-aligned box around it. Overlaps can
                // therefore be reported where Unity's oriented box test finds none.
                shape.ext = Abs(r * Vector3.right) * h.x + Abs(r * Vector3.up) * h.y + Abs(r * Vector3.forward) * h.z;
            }
            else
            {
                shape.center = t.position;
            }
            float half = shape.sphere ? shape.radius : shape.ext.x;
            shape.lo = shape.center.x - half;
            shape.hi = shape.center.x + half;
            return shape;
        }

        static Vector3 Abs (Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }

        static bool Overlap (Shape a, Shape b)
        {
            if (a.sphere && b.sphere)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude < r * r;
            }
            if (!a.sphere && !b.sphere)
            {
                return System.Math.Abs(a.center.x - b.center.x) < a.ext.x + b.ext.x
                    && System.Math.Abs(a.center.y - b.center.y) < a.ext.y + b.ext.y
                    && System.Math.Abs(a.center.z - b.center.z) < a.ext.z + b.ext.z;
            }
            Shape s = a.sphere ? a : b, box = a.sphere ? b : a;
            Vector3 d = s.center - box.center;
            float dx = System.Math.Max(System.Math.Abs(d.x) - box.ext.x, 0f);
            float dy = System.Math.Max(System.Math.Abs(d.y) - box.ext.y, 0f);
            float dz = System.Math.Max(System.Math.Abs(d.z) - box.ext.z, 0f);
            return dx * dx + dy * dy + dz * dz < s.radius * s.radius;
        }

        /// <summary>Sends the message to each collider's object and to its body's object, with the other side as argument.</summary>
        static void Notify (Pair p, string message)
        {
            bool trigger = p.trigger;
            Rigidbody ra = p.a.attachedRigidbody, rb = p.b.attachedRigidbody;
            object argA = trigger ? (object)p.b : Hit(p.b, rb), argB = trigger ? (object)p.a : Hit(p.a, ra);
            SendTo(p.a.go, message, argA);
            if (ra != null && ra.go != p.a.go) SendTo(ra.go, message, argA);
            SendTo(p.b.go, message, argB);
            if (rb != null && rb.go != p.b.go) SendTo(rb.go, message, argB);
        }

        static Collision Hit (Collider other, Rigidbody body)
        {
            return new Collision { collider = other, rigidbody = body, gameObject = body != null ? body.go : other.go };
        }

        static void SendTo (GameObject g, string message, object arg)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            int n = g.components.Count;
            for (int i = 0; i < n && i < g.components.Count; i++)
            {
                if (g.components[i] is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Send(mb, message, arg);
            }
        }
    }
}

// Stand-in for Unity's 2D physics: box and circle colliders as axis-aligned shapes, overlap and
// ray queries by layer mask, and trigger enter/exit messages computed each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders here are axis-aligned boxes or circles. Each overlap or ray query scans every live
    /// collider in the engine whose layer bit is in the mask. Simulate pairs colliders each frame
    /// and keeps the touching set, so enter and exit messages fire once per change. Unlike Unity,
    /// box colliders ignore rotation, and trigger messages need no Rigidbody2D.
    /// </summary>
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int GetMask(params string[] names) => names.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
        public static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// An unknown name is appended as a new layer and its index returned, where Unity's
        /// NameToLayer returns -1.
        /// </summary>
        public static int NameToLayer(string name)
        {
            if (!layers.Contains(name))
                layers.Add(name);
            return layers.IndexOf(name);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => -1;

        // A box scaled to no width or height has no shape, as in Unity.
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy && (Radius >= 0 || Half.x > 0 && Half.y > 0);

        // Distance test against a box or a circle.
        internal bool Overlaps(Collider2D o)
        {
            if (Radius >= 0 && o.Radius >= 0)
                return Vector2.Distance(Center, o.Center) <= Radius + o.Radius;
            if (Radius >= 0)
                return o.TouchesCircle(Center, Radius);
            if (o.Radius >= 0)
                return TouchesCircle(o.Center, o.Radius);
            return TouchesBox(o.Center, o.Half);
        }
        internal bool TouchesCircle(Vector2 c, float r)
        {
            if (Radius >= 0)
                return Vector2.Distance(Center, c) <= Radius + r;
            Vector2 p = Center, h = Half;
            float dx = Math.Max(Math.Abs(c.x - p.x) - h.x, 0), dy = Math.Max(Math.Abs(c.y - p.y) - h.y, 0);
            return dx * dx + dy * dy <= r * r;
        }
        internal bool TouchesBox(Vector2 c, Vector2 h)
        {
            if (Radius >= 0)
            {
                float dx = Math.Max(Math.Abs(Center.x - c.x) - h.x, 0), dy = Math.Max(Math.Abs(Center.y - c.y) - h.y, 0);
                return dx * dx + dy * dy <= Radius * Radius;
            }
            Vector2 p = Center, s = Half;
            return Math.Abs(p.x - c.x) <= s.x + h.x && Math.Abs(p.y - c.y) <= s.y + h.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => Math.Abs(radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)));
        internal override Vector2 Half => new Vector2(Radius, Radius);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> All(int mask) =>
            Engine.AllComponents(false).OfType<Collider2D>().Where(c => c.Live && (mask & 1 << c.gameObject.layer) != 0);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
            All(layerMask).FirstOrDefault(c => c.TouchesCircle(point, radius));
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            All(layerMask).Where(c => c.TouchesCircle(point, radius)).ToArray();
        /// <summary>
        /// The angle is ignored, so the box stays axis-aligned, unlike Unity, which rotates it by
        /// angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = -1) =>
            All(layerMask).Where(c => c.TouchesBox(point, size / 2)).ToArray();

        // The nearest collider along the ray: slab test against each box (a circle as its box).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = 1000, int layerMask = -1)
        {
            // The default distance is 1000 here, where Unity's is infinite.
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            foreach (Collider2D c in All(layerMask))
            {
                Vector2 lo = c.Center - c.Half, hi = c.Center + c.Half;
                float near = 0, far = distance;
                if (!Slab(origin.x, d.x, lo.x, hi.x, ref near, ref far) || !Slab(origin.y, d.y, lo.y, hi.y, ref near, ref far))
                    continue;
                if (best.collider == null || near < best.distance)
                    best = new RaycastHit2D { collider = c, point = origin + d * near, distance = near };
            }
            return best;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f)
                return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        internal static void Clear() => touching.Clear();

        // Each pair with a trigger on one side sends OnTriggerEnter2D when it starts touching and
        // OnTriggerExit2D when it stops, to the scripts on both objects.
        internal static void Simulate()
        {
            var cols = Engine.AllComponents(false).OfType<Collider2D>().Where(c => c.Live).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // A pair keeps its key when the two swap order (one moved in the hierarchy).
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                        now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
                }
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList())
            {
                Engine.Send(p.Item1.gameObject, "OnTriggerEnter2D", p.Item2);
                Engine.Send(p.Item2.gameObject, "OnTriggerEnter2D", p.Item1);
            }
            // As Unity's callbacksOnDisable: a collider switched off still gets its exit.
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
                Exit(p);
            touching = now;
        }

        // A destroyed collider (its object's, or its scene's unloading) sends its exits at once,
        // while both sides are still there.
        internal static void Destroying(List<Component> gone)
        {
            foreach (var p in touching.Where(p => gone.Contains(p.Item1) || gone.Contains(p.Item2)).ToList())
            {
                touching.Remove(p);
                Exit(p);
            }
        }

        static void Exit((Collider2D, Collider2D) p)
        {
            Engine.Send(p.Item1.gameObject, "OnTriggerExit2D", p.Item2);
            Engine.Send(p.Item2.gameObject, "OnTriggerExit2D", p.Item1);
        }
    }
}

// Stand-in for the Unity engine's physics, kept plain: a Rigidbody moves by its velocity each fixed step,
// every Collider is one axis-aligned box, triggers enter and exit when boxes meet, and rays and sphere
// casts hit the boxes. Layers and their collision matrix are Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;

        public Rigidbody() { Physics.bodies.Add(this); }

        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
        {
            Vector3 d = transform.position - position;
            if (d.magnitude > radius) return;
            Vector3 dir = (d.normalized + Vector3.up * upwardsModifier).normalized;
            // The full force reaches any body inside the radius, and Force acts like Impulse.
            // Force 10 on mass 2 adds 5 along dir for Impulse or Force, and 10 for VelocityChange
            // or Acceleration. Unity weakens the force with distance and spreads Force mode over a
            // time step.
            velocity += dir * (mode == ForceMode.Impulse || mode == ForceMode.Force ? force / mass : force);
        }
    }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        public Collider() { Physics.colliders.Add(this); }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.InScene; } }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            min = c - s; max = c + s;
        }
    }

    public static class Physics
    {
        internal static List<Collider> colliders = new List<Collider>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly bool[,] ignore = new bool[32, 32];

        internal static void Clear()
        {
            colliders.Clear(); bodies.Clear(); touching.Clear();
            Array.Clear(ignore, 0, ignore.Length);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignoreLayers = true)
        {
            ignore[layer1, layer2] = ignore[layer2, layer1] = ignoreLayers;
        }

        internal static void Step(float dt)
        {
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(r => r.destroyed);
            // Bodies here move by velocity and drag alone: unlike Unity, no gravity is added, and
            // solid, non-trigger colliders never push bodies apart or send collision messages.
            foreach (Rigidbody r in bodies)
            {
                if (!r.gameObject.InScene) continue;
                r.transform.position += r.velocity * dt;
                r.velocity *= Mathf.Clamp01(1 - r.drag * dt);
            }

            // Pairs of boxes that meet, found by sweeping along x; at least one is a trigger and one moves.
            var live = colliders.FindAll(c => c.Live);
            var boxes = new (Vector3 min, Vector3 max, Rigidbody body, Collider c)[live.Count];
            for (int i = 0; i < live.Count; i++) { live[i].Bounds(out boxes[i].min, out boxes[i].max); boxes[i].body = live[i].attachedRigidbody; boxes[i].c = live[i]; }
            Array.Sort(boxes, (p, q) => p.min.x.CompareTo(q.min.x));
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length && boxes[j].min.x <= boxes[i].max.x; j++)
                {
                    var a = boxes[i]; var b = boxes[j];
                    if (!(a.c.isTrigger || b.c.isTrigger) || (a.body == null && b.body == null) || a.body == b.body) continue;
                    if (ignore[a.c.gameObject.layer, b.c.gameObject.layer] || !Meets(a.min, a.max, b.min, b.max)) continue;
                    now.Add(a.c.GetHashCode() < b.c.GetHashCode() ? (a.c, b.c) : (b.c, a.c));
                }
            // A pair is told only while both colliders are still there and still meet: an earlier message may have moved them.
            foreach (var p in now)
                if (!touching.Contains(p) && p.Item1.Live && p.Item2.Live && Overlap(p.Item1, p.Item2)) Tell("OnTriggerEnter", p.Item1, p.Item2);
            // Only enter and exit are sent here, while Unity also sends OnTriggerStay on each step
            // for pairs that stay touching.
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Tell("OnTriggerExit", p.Item1, p.Item2);
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 amin, out Vector3 amax);
            b.Bounds(out Vector3 bmin, out Vector3 bmax);
            return Meets(amin, amax, bmin, bmax);
        }

        static bool Meets(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        static void Tell(string message, Collider a, Collider b)
        {
            Tell(message, a.gameObject, a.attachedRigidbody, b);
            Tell(message, b.gameObject, b.attachedRigidbody, a);
        }

        static void Tell(string message, GameObject go, Rigidbody body, Collider other)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && m.enabled && go.activeInHierarchy) UnityHost.Send(m, message, other);
            if (body != null && body.gameObject != go) Tell(message, body.gameObject, null, other);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            Vector3 d = direction.normalized, r = new Vector3(radius, radius, radius);
            foreach (Collider c in colliders)
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                // The box is grown by the radius on each axis, so this sweep keeps square corners
                // and hits near a corner sooner than Unity's rounded sphere test would.
                if (Cast(origin, d, min - r, max + r, out float t) && t <= best)
                {
                    best = t;
                    hitInfo.collider = c;
                    hitInfo.point = origin + d * t;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Cast(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            // Near starts at 0, so a ray whose origin lies inside a box hits it at distance 0,
            // while Unity's raycasts and sphere casts do not report colliders they start inside.
            float near = 0, far = float.MaxValue;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dd[i]) < 1e-8f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                near = Math.Max(near, t1); far = Math.Min(far, t2);
                if (near > far) { t = 0; return false; }
            }
            t = near;
            return true;
        }
    }
}

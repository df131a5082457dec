// Stand-in for the Unity engine (not Unity itself): physics queries (raycasts, overlaps), layer masks,
// and the fixed-step pass that moves rigidbodies and sends trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };

        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        /// <summary>Host side: names a layer as the project's tag manager would.</summary>
        public static void SetLayerName(int layer, string name) => names[layer] = name;
        internal static void ResetNames()
        {
            Array.Clear(names, 0, 32);
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }
        static LayerMask() => ResetNames();
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        // As in Unity: the rigidbody's transform when the collider belongs to one.
        public Transform transform { get { var rb = rigidbody; return rb != null ? rb.transform : collider != null ? collider.transform : null; } }
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject { get { var rb = rigidbody; return rb != null ? rb.gameObject : collider?.gameObject; } }
        public Transform transform => gameObject?.transform;
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 1 << 2, AllLayers = -1;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        // Pairs overlapping after the last fixed step; the value says whether the pair is a trigger pair.
        static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        /// <summary>The project's physics setting: whether queries that pass no QueryTriggerInteraction of their own hit triggers.</summary>
        public static bool queriesHitTriggers = true;

        internal static void ResetState()
        {
            contacts.Clear(); queriesHitTriggers = true;
            LayerMask.ResetNames(); Hook();
        }
        // Engine.Reset clears AfterFixedStep and then calls ResetState; colliders and rigidbodies call this when created.
        internal static void Hook() { Engine.AfterFixedStep -= Step; Engine.AfterFixedStep += Step; }

        // ---- queries ----
        internal static List<Collider> Live() => Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live && c.Queryable).ToList();

        static bool Accept(Collider c, int mask, QueryTriggerInteraction q) => (mask & (1 << c.gameObject.layer)) != 0 &&
            (!c.isTrigger || q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers));

        internal static List<RaycastHit> Cast(Vector3 origin, Vector3 dir, float max, int mask, QueryTriggerInteraction q, Func<Collider, bool> skip = null)
        {
            var hits = new List<RaycastHit>();
            if (dir.sqrMagnitude < 1e-12f) return hits;
            dir = dir.normalized;
            foreach (var c in Live())
                if (Accept(c, mask, q) && (skip == null || !skip(c)) && c.Cast(origin, dir, max, out var h)) hits.Add(h);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = Cast(origin, direction, maxDistance, layerMask, q);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Live().Where(c => Accept(c, layerMask, q) && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();

        // ---- fixed step: move bodies, then find the pairs that start, go on or stop overlapping ----
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var rb in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!rb.destroyed) rb.Integrate(dt);

            var info = Live().Select(c => (c, rb: c.attachedRigidbody, box: c.bounds)).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < info.Count; i++)
            {
                var (a, ra, ba) = info[i];
                if (ra == null && !a.isTrigger) continue; // static solid colliders only meet the moving ones below
                for (int j = 0; j < info.Count; j++)
                {
                    var (b, rb, bb) = info[j];
                    if (j == i || ((rb != null || b.isTrigger) && j < i)) continue;
                    if (a.gameObject == b.gameObject || (ra != null && ra == rb) || !ba.Intersects(bb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Triggers report any overlap; solid pairs need a body that the simulation moves (as in Unity).
                    if (!trigger && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                    if (!Collider.Overlap(a, b)) continue;
                    now[a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a)] = trigger;
                }
            }

            var previous = new Dictionary<(Collider, Collider), bool>(contacts);
            contacts.Clear();
            foreach (var p in now) contacts[p.Key] = p.Value;
            foreach (var p in previous)
            {
                var (a, b) = p.Key;
                if (!a.Live || !b.Live) continue; // Unity sends no exit for disabled or destroyed colliders
                if (now.TryGetValue(p.Key, out bool trig) && trig == p.Value) Notify(a, b, trig ? "OnTriggerStay" : "OnCollisionStay", trig);
                else Notify(a, b, p.Value ? "OnTriggerExit" : "OnCollisionExit", p.Value);
            }
            foreach (var p in now)
                if (!previous.TryGetValue(p.Key, out bool was) || was != p.Value)
                    Notify(p.Key.Item1, p.Key.Item2, p.Value ? "OnTriggerEnter" : "OnCollisionEnter", p.Value);
        }

        static void Notify(Collider a, Collider b, string message, bool trigger)
        {
            Send(a, b, message, trigger);
            Send(b, a, message, trigger);
        }

        // Messages go to every script on the collider's object and on its rigidbody's object (disabled scripts too, as in Unity).
        static void Send(Collider self, Collider other, string message, bool trigger)
        {
            if (!self.Live || !other.Live) return;
            object arg = trigger ? other : (object)new Collision { collider = other };
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var g in targets)
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                    if (!m.destroyed && !g.destroyed) Engine.CallMessage(m, message, arg);
        }
    }
}

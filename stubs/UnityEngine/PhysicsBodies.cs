// Stand-in for the Unity engine (not Unity itself): colliders with their geometry, rigidbodies, wheels and joints.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Collider() { Physics.Hook(); }

        internal bool Live => !destroyed && enabled && go != null && !go.destroyed && go.activeInHierarchy;
        internal virtual bool Queryable => true;
        // Box shapes give their local centre and size; round shapes give a world segment and radius (a sphere has a = b).
        internal virtual bool GetBox(out Vector3 center, out Vector3 size) { center = size = Vector3.zero; return false; }
        internal virtual void GetSegment(out Vector3 a, out Vector3 b, out float r) { a = b = transform.position; r = 0; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT) { var rb = t.go.GetComponent<Rigidbody>(); if (rb != null) return rb; }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 lo, hi;
                if (GetBox(out var c, out var s))
                {
                    // Extents of a rotated, scaled box: the sum of its half axes' absolute components.
                    Vector3 e = Vector3.zero, sc = transform.lossyScale; var r = transform.rotation;
                    for (int i = 0; i < 3; i++)
                    {
                        var ax = Vector3.zero; ax[i] = s[i] * sc[i] * 0.5f; ax = r * ax;
                        e += new Vector3(Math.Abs(ax.x), Math.Abs(ax.y), Math.Abs(ax.z));
                    }
                    var w = transform.TransformPoint(c);
                    lo = w - e; hi = w + e;
                }
                else { GetSegment(out var a, out var b, out var r); lo = Vector3.Min(a, b) - Vector3.one * r; hi = Vector3.Max(a, b) + Vector3.one * r; }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        public Vector3 ClosestPoint(Vector3 p)
        {
            if (GetBox(out var c, out var s))
            {
                Vector3 l = transform.InverseTransformPoint(p) - c, h = s * 0.5f;
                l = new Vector3(Mathf.Clamp(l.x, -Math.Abs(h.x), Math.Abs(h.x)), Mathf.Clamp(l.y, -Math.Abs(h.y), Math.Abs(h.y)), Mathf.Clamp(l.z, -Math.Abs(h.z), Math.Abs(h.z)));
                return transform.TransformPoint(l + c);
            }
            GetSegment(out var a, out var b, out var r);
            Vector3 q = OnSegment(a, b, p), d = p - q;
            float m = d.magnitude;
            return m <= r ? p : q + d / m * r;
        }

        // Ray (unit dir) against this collider; a ray starting inside misses, as in Unity.
        internal bool Cast(Vector3 o, Vector3 d, float max, out RaycastHit hit)
        {
            hit = default;
            float t; Vector3 n;
            if (GetBox(out var c, out var s))
            {
                var tr = transform; Vector3 sc = tr.lossyScale;
                if (sc.x == 0 || sc.y == 0 || sc.z == 0) return false;
                Vector3 lo = tr.InverseTransformPoint(o) - c, ld = Quaternion.Inverse(tr.rotation) * d;
                ld = new Vector3(ld.x / sc.x, ld.y / sc.y, ld.z / sc.z);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1; float sign = 0;
                for (int i = 0; i < 3; i++)
                {
                    float h = Math.Abs(s[i]) * 0.5f;
                    if (Math.Abs(ld[i]) < 1e-12f) { if (lo[i] < -h || lo[i] > h) return false; continue; }
                    float t1 = (-h - lo[i]) / ld[i], t2 = (h - lo[i]) / ld[i], face = -1;
                    if (t1 > t2) { (t1, t2) = (t2, t1); face = 1; }
                    if (t1 > tmin) { tmin = t1; axis = i; sign = face; }
                    if (t2 < tmax) tmax = t2;
                }
                if (axis < 0 || tmin > tmax || tmin < 0) return false;
                t = tmin;
                var nl = Vector3.zero; nl[axis] = sign;
                n = (tr.rotation * new Vector3(nl.x / sc.x, nl.y / sc.y, nl.z / sc.z)).normalized;
            }
            else
            {
                GetSegment(out var a, out var b, out var r);
                if ((OnSegment(a, b, o) - o).sqrMagnitude <= r * r) return false;
                t = Math.Min(RaySphere(o, d, a, r), RaySphere(o, d, b, r));
                Vector3 ax = b - a; float len = ax.magnitude;
                if (len > 1e-6f)
                {
                    ax /= len;
                    Vector3 oc = o - a, dp = d - ax * Vector3.Dot(d, ax), op = oc - ax * Vector3.Dot(oc, ax);
                    float qa = dp.sqrMagnitude, qb = Vector3.Dot(op, dp), qc = op.sqrMagnitude - r * r, disc = qb * qb - qa * qc;
                    if (qa > 1e-12f && disc >= 0)
                    {
                        float tc = (-qb - (float)Math.Sqrt(disc)) / qa, y = Vector3.Dot(oc, ax) + Vector3.Dot(d, ax) * tc;
                        if (tc >= 0 && y >= 0 && y <= len) t = Math.Min(t, tc);
                    }
                }
                if (float.IsInfinity(t)) return false;
                var p = o + d * t;
                n = (p - OnSegment(a, b, p)).normalized;
            }
            if (t > max) return false;
            hit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = this };
            return true;
        }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 oc = o - c; float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
            if (disc < 0) return float.PositiveInfinity;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : float.PositiveInfinity;
        }

        internal static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a; float l = ab.sqrMagnitude;
            return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
        }

        // Overlap of two colliders: boxes by their world bounds, round shapes exactly, box against round by sampling the segment.
        internal static bool Overlap(Collider x, Collider y)
        {
            bool bx = x.GetBox(out _, out _), by = y.GetBox(out _, out _);
            if (bx && by) return x.bounds.Intersects(y.bounds);
            if (bx || by)
            {
                var box = bx ? x : y; (by ? x : y).GetSegment(out var a, out var b, out var r);
                int n = (a - b).sqrMagnitude < 1e-10f ? 0 : 16;
                for (int i = 0; i <= n; i++)
                {
                    var p = n == 0 ? a : Vector3.Lerp(a, b, i / (float)n);
                    if ((box.ClosestPoint(p) - p).sqrMagnitude <= r * r + 1e-9f) return true;
                }
                return false;
            }
            x.GetSegment(out var a1, out var b1, out var r1); y.GetSegment(out var a2, out var b2, out var r2);
            return SegmentDistanceSq(a1, b1, a2, b2) <= (r1 + r2) * (r1 + r2);
        }

        static float SegmentDistanceSq(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r), s, t;
            const float eps = 1e-12f;
            if (a <= eps && e <= eps) return r.sqrMagnitude;
            if (a <= eps) { s = 0; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e <= eps) { t = 0; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2), den = a * e - b * b;
                    s = den > eps ? Mathf.Clamp01((b * f - c * e) / den) : 0;
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1) { t = 1; s = Mathf.Clamp01((b - c) / a); }
                }
            }
            return (p1 + d1 * s - (p2 + d2 * t)).sqrMagnitude;
        }

        internal static float MaxAbs(float a, float b) => Math.Max(Math.Abs(a), Math.Abs(b));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool GetBox(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
    }

    /// <summary>Taken as a box: its centre and size stand for the mesh's bounds.</summary>
    public class MeshCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool GetBox(out Vector3 c, out Vector3 s) { c = center; s = size; return true; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void GetSegment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * MaxAbs(s.x, MaxAbs(s.y, s.z));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1; // 0 x, 1 y, 2 z
        internal override void GetSegment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale, axis = Vector3.zero;
            axis[direction] = 1;
            r = radius * MaxAbs(s[(direction + 1) % 3], s[(direction + 2) % 3]);
            float half = Math.Max(0, height * Math.Abs(s[direction]) * 0.5f - r);
            Vector3 c = transform.TransformPoint(center), w = (transform.rotation * axis) * half;
            a = c - w; b = c + w;
        }
    }

    public struct WheelHit
    {
        /// <summary>
        /// Only the contact point is filled in, while Unity's WheelHit also carries the normal,
        /// collider, force and slip values.
        /// </summary>
        public Vector3 point;
    }

    /// <summary>Wheel state the scripts drive; the ground is found by a ray down from the wheel, and rpm follows the body's speed.</summary>
    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, suspensionDistance = 0.3f;
        /// <summary>
        /// These torques are only stored: nothing here turns them into force on the body, unlike
        /// Unity, where motorTorque drives the wheel and brakeTorque slows it.
        /// </summary>
        public float motorTorque, brakeTorque, steerAngle;
        internal override bool Queryable => false;

        Quaternion Steered => transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        public float rpm
        {
            get
            {
                var rb = attachedRigidbody;
                if (rb == null || radius <= 0) return 0;
                return Vector3.Dot(rb.velocity, Steered * Vector3.forward) / (2 * Mathf.PI * radius) * 60f;
            }
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default;
            var body = attachedRigidbody;
            var hits = Physics.Cast(transform.TransformPoint(center), -transform.up, suspensionDistance + radius, Physics.DefaultRaycastLayers,
                QueryTriggerInteraction.Ignore, c => body != null && c.attachedRigidbody == body);
            if (hits.Count == 0) return false;
            hit = new WheelHit { point = hits[0].point };
            return true;
        }
    }

    /// <summary>Velocity moves the body each fixed step (not one a HingeJoint holds); forces change velocity by ForceMode. No gravity, no solver.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1f, drag;
        public bool isKinematic, useGravity = true;
        public Vector3 velocity, angularVelocity, centerOfMass;
        /// <summary>
        /// These two are fixed here, while in Unity angularDrag and maxAngularVelocity are settable
        /// properties of each Rigidbody that start at these values.
        /// </summary>
        const float angularDrag = 0.05f, maxAngularVelocity = 7f; // Unity's defaults
        Vector3 forceV, directV, forceW, directW;
        public Rigidbody() { Physics.Hook(); }

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }


        // Forces wait for the next fixed step. perMass is divided by the mass then; Force and Acceleration act over one step.
        void Push(ref Vector3 perMass, ref Vector3 direct, Vector3 f, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            if (mode == ForceMode.Force) perMass += f * dt; else if (mode == ForceMode.Impulse) perMass += f;
            else if (mode == ForceMode.Acceleration) direct += f * dt; else direct += f;
        }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => Push(ref forceV, ref directV, force, mode);
        // No inertia tensor: torque acts on angular velocity as force does on velocity (mass stands for inertia).
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => Push(ref forceW, ref directW, transform.TransformDirection(torque), mode);
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            Push(ref forceW, ref directW, Vector3.Cross(position - transform.TransformPoint(centerOfMass), force), mode);
        }

        internal void Integrate(float dt)
        {
            float im = mass > 0 ? 1 / mass : 0;
            Vector3 dv = forceV * im + directV, dw = forceW * im + directW;
            forceV = directV = forceW = directW = Vector3.zero;
            if (isKinematic) return;
            velocity = (velocity + dv) * Mathf.Clamp01(1 - drag * dt);
            angularVelocity = Vector3.ClampMagnitude((angularVelocity + dw) * Mathf.Clamp01(1 - angularDrag * dt), maxAngularVelocity);
            if (velocity.sqrMagnitude > 0 && go.GetComponent<HingeJoint>() == null) transform.position += velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 1e-6f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
        }
    }

    /// <summary>
    /// Unity's JointLimits has min, max and bounciness fields; this one has none.
    /// </summary>
    public struct JointLimits { }
    /// <summary>
    /// Unity's JointSpring also has spring and targetPosition; only damper is kept here.
    /// </summary>
    public struct JointSpring { public float damper; }

    /// <summary>Hinge settings the scripts write; it holds its body's position (the body may still turn), nothing more is simulated.</summary>
    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, axis = Vector3.right, connectedAnchor;
        public bool useSpring;
        public JointSpring spring;
    }
}

// Stand-in for the Unity engine (not Unity itself): navigation agent that walks straight to its destination; no nav mesh.
using System;
using System.Linq;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
        internal void Straight(Vector3 from, Vector3 to) { corners = new[] { from, to }; status = NavMeshPathStatus.PathComplete; }
    }

    public struct NavMeshHit
    {
        public Vector3 position, normal;
        public float distance;
        public int mask;
        public bool hit;
    }

    /// <summary>The whole world counts as walkable: sampling returns the point itself, paths are straight lines.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0, mask = areaMask, hit = true };
            return true;
        }
        public static bool CalculatePath(Vector3 source, Vector3 target, int areaMask, NavMeshPath path) { path.Straight(source, target); return true; }
        public static bool Raycast(Vector3 source, Vector3 target, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = target, normal = Vector3.up, distance = Vector3.Distance(source, target), mask = areaMask };
            return false;
        }
    }

    /// <summary>
    /// While enabled on an active object and not stopped, the agent moves each frame (after Update and the
    /// coroutines) straight toward its destination at `speed` in the horizontal plane, keeping its height, and
    /// stops at stoppingDistance; within a hair of the destination the path is finished (hasPath false).
    /// With updateRotation it turns toward its travel at angularSpeed degrees per second. A new object's or
    /// clone's agent has no path. Calls that need an active agent log Unity's error and do nothing.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance, radius = 0.5f, height = 2, baseOffset;
        public bool updatePosition = true, updateRotation = true, updateUpAxis = true, autoBraking = true, autoRepath = true, autoTraverseOffMeshLink = true;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public int avoidancePriority = 50, areaMask = NavMesh.AllAreas, agentTypeID;
        [NonSerialized] bool pathSet, stopped, simSet;
        [NonSerialized] Vector3 target, sim, vel;

        public bool hasPath => pathSet;
        public bool pathPending => false;
        public bool isOnNavMesh => isActiveAndEnabled;
        public bool isOnOffMeshLink => false;
        public bool isPathStale => false;
        public NavMeshPathStatus pathStatus => pathSet ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid;
        public Vector3 velocity { get => vel; set => vel = value; }
        public Vector3 steeringTarget => pathSet ? Flat(target) : nextPosition;
        public Vector3 pathEndPosition => pathSet ? Flat(target) : nextPosition;
        public float remainingDistance => pathSet ? Vector3.Distance(nextPosition, Flat(target)) : 0;
        public Vector3 desiredVelocity => pathSet && !stopped && remainingDistance > stoppingDistance ? (Flat(target) - nextPosition).normalized * speed : Vector3.zero;
        public Vector3 nextPosition { get => simSet && !updatePosition ? sim : transform.position; set { sim = value; simSet = true; } }
        public NavMeshPath path
        {
            get { var p = new NavMeshPath(); if (pathSet) p.Straight(nextPosition, Flat(target)); return p; }
            set { if (value != null && value.corners.Length > 0) SetDestination(value.corners[value.corners.Length - 1]); }
        }

        Vector3 Flat(Vector3 p) => new Vector3(p.x, nextPosition.y, p.z);

        bool Active(string call)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        public Vector3 destination
        {
            get => pathSet ? Flat(target) : nextPosition;
            set => SetDestination(value);
        }
        public bool SetDestination(Vector3 p)
        {
            if (!Active("SetDestination")) return false;
            target = p; pathSet = true;
            return true;
        }
        public bool isStopped
        {
            get => stopped;
            set { if (Active("isStopped")) { stopped = value; if (value) vel = Vector3.zero; } }
        }
        public void Stop() { if (Active("Stop")) { stopped = true; vel = Vector3.zero; } }
        public void Resume() { if (Active("Resume")) stopped = false; }
        public void ResetPath() { if (Active("ResetPath")) { pathSet = false; vel = Vector3.zero; } }
        public bool SetPath(NavMeshPath p) { path = p; return pathSet; }
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath p) { p.Straight(nextPosition, targetPosition); return true; }
        public bool Warp(Vector3 p) { transform.position = p; sim = p; vel = Vector3.zero; return true; }
        public void Move(Vector3 offset) { if (Active("Move")) { if (updatePosition) transform.position += offset; else { sim = nextPosition + offset; simSet = true; } } }
        public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit) { hit = new NavMeshHit { position = nextPosition, hit = false }; return false; }
        public bool FindClosestEdge(out NavMeshHit hit) { hit = new NavMeshHit { position = nextPosition, normal = Vector3.up }; return false; }
        public void CompleteOffMeshLink() { }

        internal static void FrameTick()
        {
            foreach (var g in Engine.AllObjects())
                foreach (var a in g.components.OfType<NavMeshAgent>().ToList())
                    if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
        }

        void Tick(float dt)
        {
            Vector3 pos = nextPosition;
            if (!pathSet || stopped || dt <= 0) { vel = Vector3.zero; return; }
            Vector3 to = Flat(target) - pos;
            float dist = to.magnitude;
            if (dist <= 1e-3f) { pathSet = false; vel = Vector3.zero; return; }
            if (dist <= stoppingDistance) { vel = Vector3.zero; return; }
            float step = Math.Min(speed * dt, dist - Math.Min(stoppingDistance, dist));
            Vector3 dir = to / dist;
            Vector3 next = pos + dir * step;
            vel = dir * (step / dt);
            if (updatePosition) transform.position = next;
            sim = next; simSet = true;
            if (updateRotation && step > 0)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * dt);
            if (stoppingDistance <= 0 && (Flat(target) - next).magnitude <= 1e-3f) pathSet = false;
        }
    }

}

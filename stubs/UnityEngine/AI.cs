// Stand-in for the Unity engine (not Unity itself): navigation agent that walks straight to its destination; no nav mesh.
using System;
using System.Linq;

namespace UnityEngine.AI
{
    /// <summary>
    /// While enabled on an active object, the agent moves each frame (after Update and the coroutines)
    /// straight toward its destination at `speed` in the horizontal plane, keeping its height, and stops at
    /// stoppingDistance; within a hair of the destination the path is finished (hasPath false). With
    /// updateRotation it turns toward its travel at angularSpeed degrees per second. A new object's or
    /// clone's agent has no path. Calls that need an active agent log Unity's error and do nothing.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, stoppingDistance;
        public bool updateRotation = true;
        [NonSerialized] bool pathSet;
        [NonSerialized] Vector3 target, vel;

        public bool hasPath => pathSet;
        public Vector3 velocity => vel;
        public float remainingDistance => pathSet ? Vector3.Distance(transform.position, Flat(target)) : 0;

        Vector3 Flat(Vector3 p) => new Vector3(p.x, transform.position.y, p.z);

        bool Active(string call)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        public Vector3 destination
        {
            get => pathSet ? Flat(target) : transform.position;
            set => SetDestination(value);
        }
        public bool SetDestination(Vector3 p)
        {
            if (!Active("SetDestination")) return false;
            target = p; pathSet = true;
            return true;
        }
        /// <summary>Nothing here stops an agent, so resuming only checks that the agent is active.</summary>
        public void Resume() { Active("Resume"); }

        internal static void FrameTick()
        {
            foreach (var g in Engine.AllObjects())
                foreach (var a in g.components.OfType<NavMeshAgent>().ToList())
                    if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
        }

        void Tick(float dt)
        {
            Vector3 pos = transform.position;
            if (!pathSet || dt <= 0) { vel = Vector3.zero; return; }
            Vector3 to = Flat(target) - pos;
            float dist = to.magnitude;
            if (dist <= 1e-3f) { pathSet = false; vel = Vector3.zero; return; }
            if (dist <= stoppingDistance) { vel = Vector3.zero; return; }
            float step = Math.Min(speed * dt, dist - Math.Min(stoppingDistance, dist));
            Vector3 dir = to / dist;
            Vector3 next = pos + dir * step;
            vel = dir * (step / dt);
            transform.position = next;
            if (updateRotation && step > 0)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * dt);
            if (stoppingDistance <= 0 && (Flat(target) - next).magnitude <= 1e-3f) pathSet = false;
        }
    }

}

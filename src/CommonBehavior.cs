using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Patrol and the shared movement of a soldier. PatrolBehaviour walks the waypoints in order,
/// waiting at each; with no waypoints the soldier stands guard. Stop freezes the soldier for good
/// (a stealth kill sets it); every behaviour leaves a stopped or dead soldier alone.
/// </summary>
public class CommonBehavior : MonoBehaviour
{
    public Transform[] waypoints;
    public float waitAtWaypoint = 2f;
    public float walkSpeed = 1.5f;
    public float runSpeed = 4f;
    /// <summary>
    /// How close counts as arrived.
    /// </summary>
    public float arriveDistance = 0.5f;

    public bool Stop;
    /// <summary>
    /// False when a state has just been entered; the state's behaviour sets it up and raises it.
    /// The AI_State_ methods clear it.
    /// </summary>
    [HideInInspector]
    public bool _initCheck;

    private EnemyAI enemyAI;
    private CharacterStats charStats;
    private NavMeshAgent agent;
    private Animator anim;
    private int waypointIndex;
    private float waitUntil;

    public void Init()
    {
        enemyAI = GetComponent<EnemyAI>();
        charStats = GetComponent<CharacterStats>();
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        waypointIndex = 0;
    }

    /// <summary>
    /// True while the soldier must not act: frozen by Stop, or dead.
    /// </summary>
    public bool Halted()
    {
        return Stop || charStats.dead || charStats.health <= 0;
    }

    public void PatrolBehaviour()
    {
        if (Halted())
            return;

        if (!_initCheck)
        {
            enemyAI.onPatrol = true;
            charStats.run = false;
            if (anim)
                anim.SetBool("Alert", false);
            if (enemyAI.ikHandler)
                enemyAI.ikHandler.disableIK = true;
            waitUntil = 0;
            _initCheck = true;
        }

        if (waypoints == null || waypoints.Length == 0)
        {
            StandStill();
            return;
        }

        if (waypointIndex >= waypoints.Length)
            waypointIndex = 0;

        Vector3 point = waypoints[waypointIndex].position;

        if (FlatDistance(transform.position, point) <= arriveDistance)
        {
            // Arrived: wait, then head for the next waypoint.
            if (waitUntil == 0)
                waitUntil = Time.time + waitAtWaypoint;

            StandStill();

            if (Time.time >= waitUntil)
            {
                waitUntil = 0;
                waypointIndex = (waypointIndex + 1) % waypoints.Length;
            }
            return;
        }

        MoveTo(point, walkSpeed);
    }

    /// <summary>
    /// Freezes the soldier where it stands; Stop keeps it frozen.
    /// </summary>
    public void StopEnemy()
    {
        Stop = true;
        StandStill();
        if (enemyAI)
            enemyAI.onPatrol = false;
    }

    /// <summary>
    /// Walks or runs the agent to a point, turning the soldier to face where it goes.
    /// </summary>
    public void MoveTo(Vector3 point, float speed)
    {
        if (agent == null || !agent.enabled)
            return;

        agent.speed = speed;
        agent.SetDestination(point);
        enemyAI.LookAtTarget(point);

        if (anim)
            anim.SetFloat("Forward", speed >= runSpeed ? 1f : 0.5f);
    }

    public void StandStill()
    {
        if (agent != null && agent.enabled)
            agent.SetDestination(transform.position);

        if (anim)
            anim.SetFloat("Forward", 0);
    }

    public static float FlatDistance(Vector3 a, Vector3 b)
    {
        a.y = 0;
        b.y = 0;
        return Vector3.Distance(a, b);
    }
}
